/*
 * Resolves a scene alias into the scene name to load on the current device. Settings are stored
 * once through Initialize on the shared instance from Singleton<SceneManager>.Instance. GetName
 * then reads the form factor and scale coefficient from InfoDevice, finds the alias and its first
 * matching template, and builds the name. Every failure logs an error and returns an empty string,
 * so callers must check for it.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.Adaptation
{
    [ComVisible(false)]
    public class SceneManager
    {
        private SceneSettings m_settings = null;

        public SceneManager()
        {
            
        }

        public static SceneManager Instance
        {
            get { return Singleton<SceneManager>.Instance; }
        }

        public static bool IsInit
        {
            get { return Instance.m_settings != null; }
        }

        public static void Initialize(SceneSettings settings)
        {
            // A null argument is rejected and keeps any settings stored before; a non-null one
            // replaces them, so the last successful call wins.
            if (settings == null)
            {
                Debug.LogError("Настройки SceneManager'а не установлены");
                return;
            }

            Instance.m_settings = settings;
        }

        public string GetName(string alias)
        {
            if (m_settings == null)
            {
                Debug.LogError("SceneSettings не заданы.");
                return string.Empty;
            }

            FormFactorTypes formFactor = InfoDevice.Instance.FormFactor;
            ScaleCoefficientTypes scaleCoefficient = InfoDevice.Instance.ScaleCoefficient;

            Debug.Log(formFactor);
            Debug.Log(scaleCoefficient);
            
            var sceneAlias = m_settings.aliases.FirstOrDefault(data => data.alias == alias);
            if (sceneAlias == null)
            {
                Debug.LogError("SceneAlias с указанным псевдонимом не найден в SceneSettings.");
                return string.Empty;
            }

            if (sceneAlias.templates.Count <= 0)
            {
                Debug.LogError("Список шаблонов в SceneAlias пуст.");
                return string.Empty;
            }

            // Templates are tried in list order and the first whose cell for this coefficient and
            // form factor is true wins; an unset cell reads as null, which does not equal true.
            var template = sceneAlias.templates.FirstOrDefault(data => data.table[scaleCoefficient, formFactor] == true);
            if (template == null)
            {
                Debug.LogError("Шаблон с параметрами текущего коэффициента масштабирования и форм-фактора не найден.");
                return string.Empty;
            }

            // The template's own name is used only in template mode on a debug build. Otherwise
            // the name is built from the alias and the two enum names, e.g. alias "Main" gives
            // "Main_<formFactor>_<scaleCoefficient>", but a matching template is still required.
            bool isDebug = template.useTemplateMode && Debug.isDebugBuild;
            return isDebug ? template.name : string.Format("{0}_{1}_{2}", alias, formFactor, scaleCoefficient);
        }
    }
}
