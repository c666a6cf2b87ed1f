/*
 * Extension that overwrites a WPF FontWeight variable in place with the System.Windows.FontWeights
 * value matching a member of the project's own FontWeights enum.
 */
using System.Windows;

namespace LorroTra
{
    public static class FontWeightExtensions
    {
        /// <summary>
        /// 设置字体粗细
        /// </summary>
        /// <param name="fw">字体粗细</param>
        /// <param name="fontWeight">字体粗细</param>
        public static void Set(ref this FontWeight fw, FontWeights fontWeight)
        {
            // Inside namespace LorroTra the name FontWeights resolves to the project's enum. That
            // is why the case labels compile as constants and why the assigned values must spell
            // out System.Windows.FontWeights, since dropping the qualifier would point at the enum
            // instead. Because fw is passed by ref, each assignment changes the caller's variable:
            // calling Set(FontWeights.Bold) on a Normal weight leaves that variable Bold.
            switch (fontWeight)
            {
                case FontWeights.Black:
                    fw = System.Windows.FontWeights.Black;
                    break;
                case FontWeights.Bold:
                    fw = System.Windows.FontWeights.Bold;
                    break;
                case FontWeights.DemiBold:
                    fw = System.Windows.FontWeights.DemiBold;                      
                    break;
                case FontWeights.ExtraBlack:
                    fw = System.Windows.FontWeights.ExtraBlack;
                    break;
                case FontWeights.ExtraBold:
                    fw = System.Windows.FontWeights.ExtraBold;
                    break;
                case FontWeights.ExtraLight:
                    fw = System.Windows.FontWeights.ExtraLight;
                    break;
                case FontWeights.Heavy:
                    fw = System.Windows.FontWeights.Heavy;
                    break;
                case FontWeights.Light:
                    fw = System.Windows.FontWeights.Light;
                    break;
                case FontWeights.Medium:
                    fw = System.Windows.FontWeights.Medium;
                    break;
                case FontWeights.Normal:
                    fw = System.Windows.FontWeights.Normal;
                    break;
                // Normal and Regular get separate cases even though WPF gives both the same
                // weight, and the same holds for the other alias pairs such as Black and Heavy.
                case FontWeights.Regular:
                    fw = System.Windows.FontWeights.Regular;
                    break;
                case FontWeights.SemiBold:
                    fw = System.Windows.FontWeights.SemiBold;
                    break;
                case FontWeights.Thin:
                    fw = System.Windows.FontWeights.Thin;
                    break;
                case FontWeights.UltraBlack:
                    fw = System.Windows.FontWeights.UltraBlack;
                    break;
                case FontWeights.UltraBold:
                    fw = System.Windows.FontWeights.UltraBold;
                    break;
                // There is no default branch, so an enum value not listed here leaves fw exactly
                // as it was.
                case FontWeights.UltraLight:
                    fw = System.Windows.FontWeights.UltraLight;
                    break;
            }
        }
    }
}
