/*
 * A concrete serializer that registers the basic-type handlers through its attributes;
 * constructing it on a stream opens the root element, so Dispose must follow to close it.
 */
using System.IO;

namespace Cyvatix.Core
{
    [IntXMLSerializer, FloatXMLSerializer, BoolXMLSerializer, StringXMLSerializer,
    StringListXMLSerializer, Vector2XMLSerializer, Vector4XMLSerializer, RectXMLSerializer, BundleXMLSerializer, 
    KeyValueXMLSerializer, Vector3XMLSerializer]
    public class XMLSerializerBasicTypes : XMLSerializer
    {
        public XMLSerializerBasicTypes(Stream stream)
        {
            PrepareForWriting(stream);
        }
    }
}
