using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Настройки компонента PrefabManager.
/// </summary>
public class PrefabManagerSettings : ScriptableObject
{
    /// <summary>
    /// Префабы.
    /// </summary>
    [SerializeField, HideInInspector]
    private List<Prefab> m_prefabs = new List<Prefab>();

    /// <summary>
    /// Префабы.
    /// </summary>
    public List<Prefab> Prefabs { get { return m_prefabs; } }


    /// <summary>
    /// Префаб.
    /// </summary>
    [System.Serializable]
    public class Prefab
    {
        /// <summary>
        /// Имя.
        /// </summary>
        [SerializeField]
        private string m_name;
        /// <summary>
        /// GameObject.
        /// </summary>
        [SerializeField]
        private GameObject m_gameObject;

        /// <summary>
        /// Имя.
        /// </summary>
        public string Name { get { return m_name; } }
        /// <summary>
        /// Значение.
        /// </summary>
        public GameObject GameObject { get { return m_gameObject; } }
    }
}
