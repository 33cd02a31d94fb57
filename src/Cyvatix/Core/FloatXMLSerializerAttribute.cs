/*
 * Writes a float as a "float" element with valueType "Single"; for example, 1.5f becomes <float
 * valueType="Single">1.5</float>.
 */
using System;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class FloatXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string ITEM_NAME = "float";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(float); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is float)
            {
                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Written in the XML number form that the deserializer reads, whatever the locale.
                writer.WriteValue((float)value);

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // On a non-float the error is logged and a complete element holding 0 is still
                // written, so the surrounding document keeps its structure; false signals the
                // substitution.
                Debug.LogError("Некорректный тип входных данных.");

                writer.WriteStartElement(ITEM_NAME);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                // Zero formats as "0" in every culture, so this ToString needs no culture
                // argument.
                writer.WriteValue(((float)0).ToString());

                writer.WriteEndElement();

                return false;
            }
        }
    }
}
