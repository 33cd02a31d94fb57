using Cyvatix.Core;
using UnityEngine;

namespace Cyvatix.Adaptation
{
    /// <summary>
    /// Classifies the device from its screen: a tablet from a 7 inch diagonal, density buckets
    /// up to 160 and 320 dpi.
    /// </summary>
    public class InfoDevice
    {
        private const float TABLET_DIAGONAL_INCHES = 7f;

        public static InfoDevice Instance
        {
            get { return Singleton<InfoDevice>.Instance; }
        }

        public FormFactorTypes FormFactor
        {
            get
            {
                float pixels = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
                return pixels / Dpi >= TABLET_DIAGONAL_INCHES ? FormFactorTypes.Tablet : FormFactorTypes.Phone;
            }
        }

        public ScaleCoefficientTypes ScaleCoefficient
        {
            get
            {
                if (Dpi <= 160)
                {
                    return ScaleCoefficientTypes.X1;
                }
                return Dpi <= 320 ? ScaleCoefficientTypes.X2 : ScaleCoefficientTypes.X3;
            }
        }

        /// <summary>
        /// Unity reports 0 where the density is unknown; 160 dpi is the baseline then.
        /// </summary>
        private static float Dpi
        {
            get { return Screen.dpi > 0 ? Screen.dpi : 160; }
        }
    }
}
