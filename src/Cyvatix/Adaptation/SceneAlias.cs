using System;
using System.Collections.Generic;

namespace Cyvatix.Adaptation
{
    /// <summary>
    /// A scene alias with its templates, in order of priority.
    /// </summary>
    [Serializable]
    public class SceneAlias
    {
        public string alias = string.Empty;
        public List<SceneTemplate> templates = new List<SceneTemplate>();
    }
}
