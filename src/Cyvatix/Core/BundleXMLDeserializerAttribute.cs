using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class BundleXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(Bundle); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            var bundle = new Bundle();

            // Skips forward to the start of the items element. If it is never found, the end of
            // the input returns the empty bundle and false.
            while (reader.Name != BUNDLE_ITEMS || !reader.IsStartElement())
            {
                if (!reader.Read())
                {
                    result = bundle;
                    return false;
                }
            }

            // An empty items element returns the empty bundle but reports false.
            if (reader.IsEmptyElement)
            {
                result = bundle;
                return false;
            }

            while (reader.Name != BUNDLE_ITEMS ||
                   reader.NodeType != XmlNodeType.EndElement)
            {
                if (!reader.HasAttributes)
                {
                    reader.Read();
                    continue;
                }

                var valueType = reader.GetAttribute(VALUE_TYPE_ATTRIBUTE);
                if (valueType == null)
                {
                    reader.Read();
                    continue;
                }

                // Nodes whose value type has no registered deserializer are skipped.
                if (!Deserializer.TypeDeserializerDictionary.ContainsKey(valueType))
                {
                    reader.Read();
                    continue;
                }

                object obj;
                // The nested deserializer must move the reader forward, otherwise this loop does
                // not stop.
                Deserializer.TypeDeserializerDictionary[valueType].Deserialize(reader, out obj);

                if (obj is KeyValuePair<string, object>)
                {
                    var pair = (KeyValuePair<string, object>)obj;
                    // Pairs with a null value are not added to the bundle.
                    if (pair.Value != null)
                        bundle.SetValue(pair.Key, pair.Value);
                }
            }

            // Past this bundle's own closing items tag, so a bundle nested in another one does not
            // end the outer loop.
            reader.Read();

            result = bundle;
            return true;
        }
    }
}
