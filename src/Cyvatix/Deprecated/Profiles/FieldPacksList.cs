/*
 * A profile field holding an array of packs. Json.NET writes it through
 * JsonConverterFieldPackList, the same converter type that GetConverter returns.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Cyvatix.Deprecated.Profiles
{

    /// <summary>
    /// Поле со списком наборов.
    /// </summary>
    [JsonConverter(typeof(JsonConverterFieldPackList))]
    public class FieldPacksList : FieldBase
    {

        /// <summary>
        /// Starts as an empty array, but the setter stores whatever it is given, null included.
        /// </summary>
        [SerializeField]
        private FieldPack[] m_packs = new FieldPack[0];

        /// <summary>
        /// Наборы.
        /// </summary>
        public FieldPack[] Packs
        {
            get
            {
                return m_packs;
            }
            set
            {
                m_packs = value;
            }
        }

        public override FieldBaseConverter GetConverter()
        {
            // Each call creates a new converter.
            return new JsonConverterFieldPackList();
        }

    }

    /// <summary>
    /// Набор.
    /// </summary>
    [System.Serializable]
    public class FieldPack
    {
    }

}
