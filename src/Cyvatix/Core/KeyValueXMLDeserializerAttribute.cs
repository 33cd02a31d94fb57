/*
 * Reads one keyed entry. The key comes from the key attribute of the current element. The reader
 * then moves to the first nested node that carries attributes, and that node's value-type
 * attribute selects the reader in Deserializer.TypeDeserializerDictionary that produces the value.
 * The pair is returned with that reader's success flag. A missing key, an empty entry or an
 * unknown type gives a default pair and false.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class KeyValueXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(KeyValuePair<string, object>); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                if (reader.HasAttributes)
                {
                    var key = reader.GetAttribute(KEY_ATTRIBUTE);
                    if (!string.IsNullOrEmpty(key))
                    {
                        // Taken before Read moves off the element; a self-closing entry has no
                        // nested value and ends in failure.
                        var isEmpty = reader.IsEmptyElement;
                        reader.Read();
                        if (!isEmpty)
                        {
                            // Stops on the first node with attributes or on this entry's closing
                            // tag, where GetAttribute below then returns null.
                            while (reader.Name != KEY_VALUE_PAIR ||
                                   reader.NodeType != XmlNodeType.EndElement)
                            {
                                if (!reader.HasAttributes)
                                {
                                    reader.Read();
                                    continue;
                                }
                                break;
                            }

                            var valueType = reader.GetAttribute(VALUE_TYPE_ATTRIBUTE);
                            if (valueType != null && Deserializer.TypeDeserializerDictionary.ContainsKey(valueType))
                            {
                                object obj;
                                var success = Deserializer.TypeDeserializerDictionary[valueType].Deserialize(reader, out obj);
                                // Built even when the value reader failed, so the key is kept with
                                // that reader's fallback value.
                                result = new KeyValuePair<string, object>(key, obj);
                                return success;
                            }
                        }
                    }
                }

                result = default(KeyValuePair<string, object>);
                return false;
            }
            catch (FormatException)
            {
                Debug.LogError("Некорректный тип входных данных");
                result = default(KeyValuePair<string, object>);
                return false;
            }
        }
    }
}
