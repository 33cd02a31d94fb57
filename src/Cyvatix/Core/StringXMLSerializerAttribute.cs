/*
 * Writes a string as a "string" element with valueType "String"; XmlWriter escapes characters such
 * as < and & in the text.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class StringXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "string";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(string); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is string)
            {
                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(value);

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // A value that is not a string is logged and replaced by an element written with a
                // null value, and the false return reports the substitution.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(null);

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
