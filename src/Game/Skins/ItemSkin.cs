/*
 * Serializable holder for a skin's file name, which FileName exposes read-only.
 */
using System;
using UnityEngine;

namespace Game.Skins
{
    [Serializable]
    public sealed class ItemSkin
    {
        [SerializeField]
        string m_fileName;


        public string FileName { get { return m_fileName; } }
    }
}
