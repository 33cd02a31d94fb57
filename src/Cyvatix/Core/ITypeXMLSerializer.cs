using System;
using System.Xml;

namespace Cyvatix.Core
{
    /// <summary>
    /// Writes the values of one type; placed as an attribute on an XMLSerializer.
    /// </summary>
    public interface ITypeXMLSerializer
    {
        XMLSerializer Serializer { get; set; }

        Type TargetType { get; }

        bool Serialize(object value, XmlWriter writer);
    }

    /// <summary>
    /// Reads the values of one type; placed as an attribute on an XMLDeserializer.
    /// </summary>
    public interface ITypeXMLDeserializer
    {
        XMLDeserializer Deserializer { get; set; }

        Type TargetType { get; }

        bool Deserialize(XmlReader reader, out object result);
    }
}
