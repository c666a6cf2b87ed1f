/*
 * Extension method that copies blur radius, color, direction, opacity and shadow depth from a
 * DropShadowSettings object onto a WPF DropShadowEffect.
 */
using System.Windows.Media.Effects;

namespace LorroTra
{
    public static class DropShadowEffectExtensions
    {
        public static void Set(this DropShadowEffect dropShadow, DropShadowSettings settings)
        {
            // A null settings object leaves the effect unchanged.
            if (settings != null)
            {
                dropShadow.BlurRadius = settings.BlurRadius;
                dropShadow.Color = settings.Color;
                dropShadow.Direction = settings.Direction;
                dropShadow.Opacity = settings.Opacity;
                dropShadow.ShadowDepth = settings.ShadowDepth;
            }
        }
    }
}
