/*
 * Writes a Unity Vector2 as a "vector2" element whose text is x and y joined by a comma.
 */
using System;
using System.Globalization;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class Vector2XMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "vector2";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(Vector2); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Invariant culture keeps a dot as the decimal mark, so the comma stays an
                // unambiguous separator; (1.5, -2) becomes "1.5,-2".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1}", v.x, v.y));

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Wrong input is logged, an element holding the ToString text of Vector2.zero is
                // written, and false is returned.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(Vector2.zero.ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
