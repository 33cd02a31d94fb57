using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Cyvatix.Adaptation
{
    public class SceneSettings : ScriptableObject
    {
        [HideInInspector] public List<SceneAlias> aliases = new List<SceneAlias>();
    }
}
