using UnityEngine;
using UnityEngine.Events;
using System;
using System.Runtime.InteropServices;


namespace Cyvatix.Core
{
    /// <summary>
    /// A concrete non-generic subclass is needed for the event to be serialized and shown in the
    /// inspector.
    /// </summary>
    [Serializable, ComVisible(false)]
    /// <summary> Событие с переменной типа Vector4 передаваемой в параметр. </summary>
    public class EventVector4 : UnityEvent<Vector4> { }
}
