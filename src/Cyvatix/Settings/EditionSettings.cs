/*
 * Asset holding one edition's constants and its platform, loaded by EditionInitialiser.
 */
using UnityEngine;

namespace Cyvatix.Settings
{
    public class EditionSettings : ScriptableObject
    {
        #region Fields

        public ConstantsList Constants;

        #endregion Fields
        public Platforms Platform;

    }
}
