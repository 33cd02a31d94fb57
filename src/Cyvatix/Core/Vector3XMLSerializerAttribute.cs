/*
 * Writes a Unity Vector3 as a "vector3" element whose text is x, y and z joined by commas, the
 * form the Vector3 deserializer splits.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector3XMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "vector3";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(Vector3); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Invariant culture keeps the decimal mark a dot, so it never clashes with the
                // separator; (1, 0.5, -2) becomes "1,0.5,-2".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z));

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Wrong input is logged, an element holding the ToString text of Vector3.zero is
                // written, and false is returned.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(Vector3.zero.ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
