using System;
using System.Xml;
using UnityEngine;


namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class RectXMLDeserializerAttribute : XMLAttributeBase, ITypeXMLDeserializer
    {
        public XMLDeserializer Deserializer { get; set; }

        public Type TargetType
        {
            get { return typeof(Rect); }
        }

        public bool Deserialize(XmlReader reader, out object result)
        {
            try
            {
                reader.Read();
                if (reader.HasValue)
                {
                    // Expects four comma-separated numbers: x, y, width, height. Fewer values
                    // throw IndexOutOfRangeException, which is not caught here.
                    var values = reader.ReadContentAsString().Split(new char[] { ',' });
                    // Convert.ToSingle follows the current culture, so a comma decimal separator
                    // would break this format.
                    result = new Rect(Convert.ToSingle(values[0]),
                        Convert.ToSingle(values[1]),
                        Convert.ToSingle(values[2]),
                        Convert.ToSingle(values[3]));
                    return true;
                }
                result = default(Rect);
                return false;
            }
            catch (FormatException ex)
            {
                Debug.LogError(string.Format("Некорректный тип входных данных -> {0}.", ex.Message));
                result = default(Rect);
                return false;
            }
        }
    }
}
