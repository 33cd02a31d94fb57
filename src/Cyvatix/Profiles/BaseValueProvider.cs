/*
 * Components that each hold one inspector-set value under a key: Name is the key, and GetValue
 * returns Value boxed as object. Profile.Create and Settings.Create read every BaseValueProvider
 * on a prefab and copy each key/value pair into the new object through SetValue, so adding one of
 * these components to that prefab adds a default field.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Profiles
{
    public abstract class BaseValueProvider : MonoBehaviour
    {
        public string Name;

        /// <summary>
        /// The base returns null, so a provider of this base type alone stores null under its Name.
        /// </summary>
        public virtual object GetValue() { return null; }
    }

    public class BoolValueProvider : BaseValueProvider
    {
        public bool Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class FloatValueProvider : BaseValueProvider
    {
        public float Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class IntValueProvider : BaseValueProvider
    {
        public int Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class RectValueProvider : BaseValueProvider
    {
        public Rect Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class StringListValueProvider : BaseValueProvider
    {
        public List<string> Value;

        /// <summary>
        /// GetValue hands out this component's list instance itself, not a copy of it.
        /// </summary>
        public override object GetValue()
        {
            return Value;
        }
    }

    public class StringValueProvider : BaseValueProvider
    {
        public string Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class Vector2ValueProvider : BaseValueProvider
    {
        public Vector2 Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class Vector3ValueProvider : BaseValueProvider
    {
        public Vector3 Value;

        public override object GetValue()
        {
            return Value;
        }
    }

    public class Vector4ValueProvider : BaseValueProvider
    {
        public Vector4 Value;

        public override object GetValue()
        {
            return Value;
        }
    }
}
