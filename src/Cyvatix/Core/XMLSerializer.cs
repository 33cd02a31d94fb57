/*
 * Writes typed values to XML under a single rootItem element, choosing for each value the handler
 * registered under its runtime type name. PrepareForWriting builds the handler table from the
 * subclass's attributes, opens the writer and starts the root. Serialize may then run any number
 * of times, and Dispose closes the root and flushes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Cyvatix.Core
{
    public abstract class XMLSerializer : IDisposable, ISerializer 
    {
        private const string ROOT_ITEM = "rootItem";

        private Dictionary<string, ITypeXMLSerializer> m_typeSerializerDictionary;

        private XmlWriter m_writer;

        public Dictionary<string, ITypeXMLSerializer> TypeSerializerDictionary { get { return m_typeSerializerDictionary; } }

        public bool Serialize(object value)
        {
            // A null value throws NullReferenceException here. A type with no handler, such as a
            // double, returns false and writes nothing.
            string type = value.GetType().Name;

            if (!m_typeSerializerDictionary.ContainsKey(type))
            {
                return false;
            }

            return m_typeSerializerDictionary[type].Serialize(value, m_writer);
        }

        public void Dispose()
        {
            if (m_writer != null)
            {
                // Closes the rootItem element opened in PrepareForWriting. The writer and stream
                // are left open, and a second Dispose does nothing because m_writer is then null.
                m_writer.WriteEndElement();
                m_writer.Flush();
                m_writer = null;
                m_typeSerializerDictionary = null;
            }
        }

        protected void PrepareForWriting(Stream stream)
        {
            m_typeSerializerDictionary = FillSerializerTypes();

            XmlWriterSettings settings = new XmlWriterSettings();
            // Output is indented with tabs, one element per line.
            settings.Indent = true;
            settings.IndentChars = "\t";

            m_writer = XmlWriter.Create(stream, settings);

            m_writer.WriteStartElement(ROOT_ITEM);
        }

        private Dictionary<string, ITypeXMLSerializer> FillSerializerTypes()
        {
            Dictionary<string, ITypeXMLSerializer> dictionary = new Dictionary<string, ITypeXMLSerializer>();

            object[] attributes = GetType().GetCustomAttributes(typeof(ITypeXMLSerializer), true);

            ITypeXMLSerializer[] serializers = attributes as ITypeXMLSerializer[];

            foreach (var serializer in serializers)
            {
                // Gives the composite handlers for bundles and pairs access to this table for
                // their nested values.
                serializer.Serializer = this;
                // Duplicate target type names make Add throw ArgumentException.
                dictionary.Add(serializer.TargetType.Name, serializer);
            }

            return dictionary;
        }
    }
}
