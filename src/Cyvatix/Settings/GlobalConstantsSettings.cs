/*
 * Asset that stores the constants list GlobalConstantsInitialiser passes to GlobalConstants.
 */
using UnityEngine;

namespace Cyvatix.Settings
{
    public class GlobalConstantsSettings : ScriptableObject
    {
        public ConstantsList Constants;
    }
}
