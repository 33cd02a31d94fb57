/*
 * Reads typed values back from XML by scanning forward to the next element that carries a
 * valueType attribute, then handing the reader to the handler registered under that name. The
 * handlers come from attributes on the concrete subclass. PrepareForReading builds the table and
 * the reader and must run before Deserialize. Each Deserialize call resumes where the last one
 * stopped, so repeated calls return successive values until the stream ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Cyvatix.Core
{
    public abstract class XMLDeserializer : IDisposable, IDeserializer 
    {
        /// <summary>
        /// Keyed by Type.Name, such as "Int32", "Single" or "KeyValuePair`2", so each key must
        /// match the valueType text the serializers write.
        /// </summary>
        private Dictionary<string, ITypeXMLDeserializer> m_typeDeserializerDictionary;

        private XmlReader m_reader;

        public Dictionary<string, ITypeXMLDeserializer> TypeDeserializerDictionary { get { return m_typeDeserializerDictionary; } }

        public bool Deserialize(out object result)
        {
            object value = null;
            
            while (m_reader.Read())
            {
                // Self-closing elements have no content a handler could read, so they are stepped
                // over.
                if (m_reader.IsEmptyElement)
                {
                    continue;
                }

                if (m_reader.HasAttributes)
                {
                    string type = m_reader.GetAttribute(XMLAttributeBase.VALUE_TYPE_ATTRIBUTE);

                    // Elements without a valueType, such as the root, are passed over, and so is
                    // any element whose valueType has no handler.
                    if (string.IsNullOrEmpty(type))
                    {
                        continue;
                    }

                    if (m_typeDeserializerDictionary.ContainsKey(type))
                    {
                        // The handler takes over the reader from this point, so where it leaves
                        // the reader decides what the next call sees.
                        return m_typeDeserializerDictionary[type].Deserialize(m_reader, out result);
                    }
                }
            }

            // Reaching the end of the input gives null and false.
            result = value;

            return false;
        }

        public void Dispose()
        {
            // Only the references are dropped; the reader is not closed here.
            m_reader = null;
            m_typeDeserializerDictionary = null;
        }

        protected void PrepareForReading(Stream stream)
        {
            m_typeDeserializerDictionary = FillDeserializerTypes();

            m_reader = XmlReader.Create(stream);
        }

        protected void PrepareForReading(StreamReader streamReader)
        {
            m_typeDeserializerDictionary = FillDeserializerTypes();

            m_reader = XmlReader.Create(streamReader);
        }

        private Dictionary<string, ITypeXMLDeserializer> FillDeserializerTypes()
        {
            Dictionary<string, ITypeXMLDeserializer> dictionary = new Dictionary<string, ITypeXMLDeserializer>();

            object[] attributes = GetType().GetCustomAttributes(typeof(ITypeXMLDeserializer), true);

            ITypeXMLDeserializer[] deserializers = attributes as ITypeXMLDeserializer[];

            foreach (var deserializer in deserializers)
            {
                // This back-reference lets a handler use this deserializer's table for nested
                // values.
                deserializer.Deserializer = this;

                // Two handlers with the same target type name make Add throw ArgumentException.
                dictionary.Add(deserializer.TargetType.Name, deserializer);
            }

            return dictionary;
        }
    }
}
