/*
 * Splits the text inside the current element on commas into a List<string>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class StringListXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(List<string>); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                // Moves from the start tag onto the text node.
                reader.Read();
                if (reader.HasValue)
                {
                    var values = reader.ReadContentAsString();
                    // Empty parts are dropped and spaces are kept: 'a, ,b,' gives 'a', ' ', 'b'.
                    result = values.ToString().Split(new char[] { ',' }).Where(e => !string.IsNullOrEmpty(e)).ToList();
                    return true;
                }
                // Failure still returns a new empty list rather than null, so the result can be
                // enumerated without a check.
                result = new List<string>();
                return false;
            }
            catch (FormatException ex)
            {
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", ex.Message));
                result = new List<string>();
                return false;
            }
        }
    }
}
