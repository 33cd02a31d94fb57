/*
 * Writes a Bundle as a bundle element that wraps an items element, and hands each string-keyed
 * pair to the handler the owning XMLSerializer registered for the pair type. The output has the
 * shape <bundle valueType="Bundle"><items>…</items></bundle>. XMLSerializer must set Serializer
 * before Serialize runs, because the nested lookups use its table.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class BundleXMLSerializerAttribute : XMLAttributeBase, ITypeXMLSerializer
    {
        private const string BUNDLE = "bundle";

        public XMLSerializer Serializer { get; set; }
        public Type TargetType { get { return typeof(Bundle); } }

        public bool Serialize(object value, XmlWriter writer)
        {
            if (value is Bundle)
            {
                Bundle bundle = value as Bundle;

                writer.WriteStartElement(BUNDLE);

                writer.WriteAttributeString(VALUE_TYPE_ATTRIBUTE, TargetType.Name);

                writer.WriteStartElement(BUNDLE_ITEMS);

                foreach (KeyValuePair<string, object> valuePair in bundle.Dictionary)
                {
                    // The runtime type name of a pair is "KeyValuePair`2", so this finds the
                    // key/value handler. If no such handler exists, the pair is skipped without a
                    // log. A pair that the handler rejects is also left out, and the bundle still
                    // returns true.
                    if (Serializer.TypeSerializerDictionary.ContainsKey(valuePair.GetType().Name))
                    {
                        Serializer.TypeSerializerDictionary[valuePair.GetType().Name].Serialize(valuePair, writer);
                    }
                }

                writer.WriteEndElement();

                writer.WriteEndElement();

                return true;
            }
            else
            {
                // Unlike the scalar handlers, this writes nothing at all on wrong input.
                Debug.LogError("Некорректный тип входных данных.");
                return false;
            }
        }
    }
}
