/*
 * Holds per-template data read by SceneManager: a name, a template-mode flag and a table of
 * booleans indexed by scale coefficient and form factor.
 */
using System;

namespace Cyvatix.Adaptation
{
    [Serializable]
    public class SceneTemplate
    {
        public bool doUseAssetBundle = false;

        public bool useTemplateMode = false;

        public string name = string.Empty;

        public CrossSettingsAdaptationTable table = new CrossSettingsAdaptationTable();

        public void SetValue(FormFactorTypes factor, ScaleCoefficientTypes coefficient, bool val)
        {
            table.AddRow(coefficient);
            table.AddColumn(factor);
            table[coefficient, factor] = val;
        }

        public bool GetValue(FormFactorTypes factor, ScaleCoefficientTypes coefficient)
        {
            // An unset cell reads as null and is reported as false. Both methods take the form
            // factor first, while the table is indexed by coefficient first.
            bool? val = table[coefficient, factor];
            return val.HasValue ? (bool)val : false;
        }
    }
}
