using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector4XMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "vector4";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(Vector4); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is Vector4)
            {
                Vector4 v = (Vector4)value;

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Invariant culture keeps a dot as the decimal mark, so the four parts split
                // cleanly; (1, 2, 0.5, 1) becomes "1,2,0.5,1".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", v.x, v.y, v.z, v.w));

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Wrong input is logged, an element holding the ToString text of Vector4.zero is
                // written, and false is returned.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(Vector4.zero.ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
