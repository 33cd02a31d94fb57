/*
 * Serializable key/value/type constants and a global store for them. ConstantsList finds a
 * ConstantInfo by key, and GlobalConstants keeps one list in a private static instance and passes
 * each lookup through ConstantConverter, the same way Edition does for edition constants.
 * GlobalConstantsInitialiser supplies the list from a GlobalConstantsSettings asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cyvatix.Settings
{
    [Serializable]
    public class ConstantsList
    {
        #region Fields

        /// <summary>
        /// Hidden from Unity's default inspector but still serialized, because the field is public.
        /// </summary>
        [HideInInspector]
        public List<ConstantInfo> Constants = new List<ConstantInfo>();

        #endregion Fields

        #region Public - GetConstant

        public ConstantInfo GetConstant(string key)
        {
            // Returns the first entry with an equal key, so later duplicates are never found; a
            // missing key gives null, which the converters log as a missing constant.
            return Constants.FirstOrDefault(x => x.Key == key);
        }

        #endregion Public - GetConstant
    }
    [Serializable]
    public class ConstantInfo
    {
        #region Fields

        public string Key;
        public string Value;
        /// <summary>
        /// Type decides which converter getter accepts the entry, and Value is text in the format
        /// that getter parses.
        /// </summary>
        public ConstantsTypes Type;

        #endregion Fields
    } // class
    public class GlobalConstants
    {
        protected static readonly GlobalConstants instance = new GlobalConstants();

        private ConstantsList constants;

        private bool isInitialized;

        /// <summary>
        /// Can be called again and replaces the list; it must run before any getter, since every
        /// getter reads constants.
        /// </summary>
        public static bool Initialize(ConstantsList constants)
        {
            instance.constants = constants;
            instance.isInitialized = true;
            return instance.isInitialized;
        }
        public static bool IsInit() { return instance.isInitialized; }

        #region Methods
        #region GetConstants

        public static float GetFloat(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetFloat(constant);
        }
        public static int GetInt(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetInt(constant);
        }
        public static string GetString(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetString(constant);
        }
        public static List<string> GetStringList(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetStringList(constant);
        }
        public static bool GetBool(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetBool(constant);
        }
        public static Vector2 GetVector2(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetVector2(constant);
        }
        public static Vector3 GetVector3(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetVector3(constant);
        }
        public static Rect GetRect(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetRect(constant);
        }
        public static Color GetColor(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetColor(constant);
        }

        /// <summary>
        /// The Color32 from the converter is converted implicitly to Color, so channels come back
        /// scaled to 0..1; for example, 255 becomes 1.
        /// </summary>
        public static Color GetColor32(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetColor32(constant);
        }

        #endregion GetConstants
        #endregion Methods
    }
}
