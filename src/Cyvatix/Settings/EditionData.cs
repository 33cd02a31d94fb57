/*
 * Turns string constants into typed values. ConstantConverter parses a ConstantInfo whose Type
 * matches the requested type; when the constant is missing or of another type, it logs an error
 * and returns a default (zero, empty, false or black). Edition keeps the chosen edition's constant
 * list in a private static instance and passes each typed lookup through ConstantsList.GetConstant
 * and then the converter. Initialize must run before any getter, because constants is assigned
 * only there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.Settings
{
    public class ConstantConverter
    {
        public static float GetFloat(ConstantInfo constantInfo)
        {
            // A malformed Value throws from Convert instead of falling back; the defaults cover
            // only missing or mistyped constants.
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeFloat))
            { return Convert.ToSingle(constantInfo.Value); }

            return 0;
        }
        public static int GetInt(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeInt))
            { return Convert.ToInt32(constantInfo.Value); }

            return 0;
        }
        public static string GetString(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeString))
            { return constantInfo.Value; }
            return string.Empty;
        }
        public static List<string> GetStringList(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeStringList))
            {
                // Items are separated by backticks: "a`b`c" gives three items, and an empty Value
                // gives a list holding one empty string.
                var strings = constantInfo.Value.Split('`');
                return new List<string>(strings);
            }
            return new List<string>(0);
        }
        public static bool GetBool(ConstantInfo constantInfo)
        {
            // Convert.ToBoolean accepts "True" or "false" in any letter case.
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeBool))
            { return Convert.ToBoolean(constantInfo.Value); }
            return false;
        }
        public static Vector2 GetVector2(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeVector2))
            {
                // The first and last characters are dropped before splitting on commas, so "(1.5,
                // 2.0)" gives "1.5" and " 2.0"; Convert.ToSingle accepts the leading space.
                var parts = constantInfo.Value.
                    Remove(constantInfo.Value.Length - 1).Remove(0, 1).Split(',');

                float x = Convert.ToSingle(parts[0]);
                float y = Convert.ToSingle(parts[1]);
                return new Vector2(x, y);
            }
            return Vector2.zero;
        }
        public static Vector3 GetVector3(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeVector3))
            {
                // Same bracket stripping with three parts, for example "(1.0, 2.0, 3.0)".
                var parts = constantInfo.Value.
                    Remove(constantInfo.Value.Length - 1).Remove(0, 1).Split(',');

                float x = Convert.ToSingle(parts[0]);
                float y = Convert.ToSingle(parts[1]);
                float z = Convert.ToSingle(parts[2]);
                return new Vector3(x, y, z);
            }
            return Vector3.zero;
        }
        public static Rect GetRect(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeRect))
            {
                var parts = constantInfo.Value.
                    Remove(constantInfo.Value.Length - 1).Remove(0, 1).Split(',');

                // Each part keeps its label after the split, so fixed prefixes are cut: for
                // "(x:1.00, y:2.00, width:3.00, height:4.00)", 2 characters come off "x:1.00", 3
                // off " y:2.00", 7 off " width:3.00" and 8 off " height:4.00".
                float x = Convert.ToSingle(parts[0].Remove(0, 2));
                float y = Convert.ToSingle(parts[1].Remove(0, 3));
                float width = Convert.ToSingle(parts[2].Remove(0, 7));
                float height = Convert.ToSingle(parts[3].Remove(0, 8));
                return new Rect(x, y, width, height);
            }
            return new Rect();
        }
        public static Color GetColor(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeColor))
            {
                // Cutting the five leading characters and the last one turns "RGBA(1.000, 0.500,
                // 0.000, 1.000)" into four float parts.
                var parts = constantInfo.Value.//RGBA
                    Remove(constantInfo.Value.Length - 1).Remove(0, 5).Split(',');

                float r = Convert.ToSingle(parts[0]);
                float g = Convert.ToSingle(parts[1]);
                float b = Convert.ToSingle(parts[2]);
                float a = Convert.ToSingle(parts[3]);
                return new Color(r, g, b, a);
            }
            return Color.black;
        }
        public static Color32 GetColor32(ConstantInfo constantInfo)
        {
            if (CheckCorrectConstant(constantInfo, ConstantsTypes.TypeColor32))
            {
                var parts = constantInfo.Value.//RGBA
                    Remove(constantInfo.Value.Length - 1).Remove(0, 5).Split(',');

                // Channels must be whole numbers from 0 to 255, as in "RGBA(255, 128, 0, 255)";
                // Convert.ToByte throws outside that range.
                byte r = Convert.ToByte(parts[0]);
                byte g = Convert.ToByte(parts[1]);
                byte b = Convert.ToByte(parts[2]);
                byte a = Convert.ToByte(parts[3]);
                return new Color32(r, g, b, a);
            }
            // Color.black converts implicitly to the Color32 (0, 0, 0, 255).
            return Color.black;
        }

        /// <summary>
        /// Returns true only for a non-null constant whose Type equals the requested type; a
        /// failure logs one of two errors, one for a missing constant and one for a type mismatch.
        /// </summary>
        public static bool CheckCorrectConstant(ConstantInfo constant, ConstantsTypes type)
        {
            if (constant != null)
            {
                if (constant.Type == type)
                { return true; }
                else
                {
                    Debug.LogError("Константа не соответствует требуемому типу.");
                    return false;
                }
            }

            Debug.LogError("Константа не существует."); 
            return false;
        }
    }

    /// <summary>
    /// Static facade over one private instance created with the class. Calling Initialize again
    /// replaces the edition name and the constants.
    /// </summary>
    public class Edition
    {
        private static readonly Edition instance = new Edition();
        private string editionName;
        private ConstantsList constants;
        private bool isInitialized;

        #region Methods

        /// <summary>
        /// Overwrites any earlier edition; IsInit only shows whether Initialize has run at least
        /// once.
        /// </summary>
        public static bool Initialize(string editionName, ConstantsList constants)
        {
            instance.editionName = editionName;
            instance.constants = constants;
            instance.isInitialized = true;
            return true;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Название текущей редакции.
        /// </summary>
        public static string EditionName
        {
            get { return instance.editionName; }
        }

        #endregion Properties

        #region GetConstants
        public static bool IsInit() { return instance.isInitialized; }

        public static float GetFloat(string key)
        {
            // Before Initialize, constants is null, so every getter needs Initialize first; a key
            // that is absent reaches the converter as null and yields its default.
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

        public static Color32 GetColor32(string key)
        {
            var constant = instance.constants.GetConstant(key);
            return ConstantConverter.GetColor32(constant);
        }

        #endregion
    }
}
