/*
 * Shared element and attribute names, so that every handler writes and reads the same XML
 * vocabulary.
 */
using System;

namespace Cyvatix.Core
{
    public abstract class XMLAttributeBase : Attribute
    {
        public const string KEY_ATTRIBUTE = "key";
        public const string VALUE_TYPE_ATTRIBUTE = "valueType";
        public const string BUNDLE_ITEMS = "items";
        public const string KEY_VALUE_PAIR = "keyValuePair";
    }
}
