/*
 * A marker with no data that can be placed once on a field or property.
 */
using System;

namespace Cyvatix.Core
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ShowInInspectorAttribute : Attribute
    {
    }
}
