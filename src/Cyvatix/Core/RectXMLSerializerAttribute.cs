/*
 * Writes a Unity Rect as a "rect" element whose text is x, y, width and height joined by commas.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class RectXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "rect";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(Rect); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is Rect)
            {
                Rect v = (Rect)value;

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Invariant culture keeps the decimal mark a dot, so it cannot be confused with
                // the comma separators; Rect(0, 0, 1.5, 2) becomes "0,0,1.5,2".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", v.x, v.y, v.width, v.height));

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // On wrong input the error is logged, an element holding the ToString text of
                // Rect.zero is written, and false is returned.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(Rect.zero.ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
