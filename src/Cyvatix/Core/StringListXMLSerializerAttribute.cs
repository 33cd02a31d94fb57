/*
 * Writes a List<string> as one "stringList" element whose text is every item followed by a comma.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class StringListXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "stringList";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(List<string>); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is List<string>)
            {
                StringBuilder sb = new StringBuilder();

                // Example: ["a", "b"] gives "a,b," with a trailing comma, and an empty list gives
                // empty element text.
                foreach (string s in (List<string>)value)
                {
                    sb.AppendFormat("{0},", s);
                }

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(sb.ToString());

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Wrong input is logged, an element without list text is written, and false is
                // returned.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                // This fallback names the type by its assembly-qualified name, not the short
                // "List`1" that the success path writes.
                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, typeof(List<string>).AssemblyQualifiedName);

                writer.WriteValue(null);

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
