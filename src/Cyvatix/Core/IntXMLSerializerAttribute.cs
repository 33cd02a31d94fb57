/*
 * Writes an int as an "int" element whose valueType is the CLR short name "Int32", the key used
 * for lookup; 42 becomes <int valueType="Int32">42</int>.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class IntXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "int";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(int); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is int)
            {
                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // The number goes through ToString, so the element text is the decimal digits of
                // the value.
                writer.WriteValue(value.ToString());

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Input that is not an int is logged and replaced by 0 inside a complete element,
                // and the false return reports this.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(0.ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
