/*
 * A concrete deserializer whose attributes register handlers for the listed basic types; each
 * constructor builds the handler table and an XmlReader over the given source, after which
 * Deserialize can be called repeatedly.
 */
using System.IO;

namespace Cyvatix.Core
{
    [IntXMLDeserializer, FloatXMLDeserializer, BoolXMLDeserializer,
     Vector3XMLDeserializer, KeyValueXMLDeserializer, Vector2XMLDeserializer,
     RectXMLDeserializer, StringXMLDeserializer, BundleXMLDeserializer, Vector4XMLDeserializer,
     StringListXMLDeserializer]
    public class XMLDeserializerBasicTypes : XMLDeserializer
    {
        public XMLDeserializerBasicTypes(Stream stream)
        {
            PrepareForReading(stream);
        }

        public XMLDeserializerBasicTypes(StreamReader streamReader)
        {
            PrepareForReading(streamReader);
        }
    }
}
