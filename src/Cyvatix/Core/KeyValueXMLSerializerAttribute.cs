/*
 * Writes one string-keyed pair as a keyValuePair element that carries the key and the valueType
 * "KeyValuePair`2". The value is nested inside, produced by the handler registered under the
 * value's own runtime type name. The bundle handler sends each of its pairs through here.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class KeyValueXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(KeyValuePair<string, object>); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is KeyValuePair<string, object>)
            {
                KeyValuePair<string, object> p = (KeyValuePair<string, object>)value;

                // The value's handler is checked before anything is written, so an unsupported
                // value leaves no half-written element. A null value throws at this line, because
                // GetType is called on it.
                if (Serializer.TypeSerializerDictionary.ContainsKey(p.Value.GetType().Name))
                {
                    writer.WriteStartElement(KEY_VALUE_PAIR);
                    // Example: key "hp" with value 10 gives <keyValuePair key="hp"
                    // valueType="KeyValuePair`2"><int valueType="Int32">10</int></keyValuePair>.
                    writer.WriteAttributeString(KEY_ATTRIBUTE, p.Key);
                    writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                    Serializer.TypeSerializerDictionary[p.Value.GetType().Name].Serialize(p.Value, writer);

                    writer.WriteEndElement();

                    return true;
                }
                else
                {
                    Debug.LogError("Не поддерживается тип входных данных.");

                    return false;
                }
            }
            else
            {
                Debug.LogError("Некорректный тип входных данных.");

                return false;
            }
        }
    }
}
