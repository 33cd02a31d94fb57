/*
 * Writes a bool as one XML element tagged "bool" whose valueType attribute is "Boolean", the same
 * short type name that XMLSerializer dispatches on. A boxed true becomes <bool
 * valueType="Boolean">true</bool>.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BoolXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "bool";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(bool); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is bool)
            {
                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // WriteValue converts the boxed bool to its XML form, the lowercase words true or
                // false.
                writer.WriteValue(value);

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // On wrong input the error is logged, but a complete element holding false is
                // still written; the false return tells the caller the value was replaced.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteValue(false);

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
