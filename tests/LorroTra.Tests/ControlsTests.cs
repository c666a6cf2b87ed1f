using Xunit;

namespace LorroTra.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// The appearance settings whose types load under Mono. BorderSettings, FontSettings,
        /// TextBlockSettings, ControlBackground, DropShadowSettings, ImageSettings and the
        /// gradient settings hold WPF types (Thickness, CornerRadius, Color, FontStyle) and are
        /// followed in code.
        /// </summary>
        [Fact]
        public void AppearanceSettingsSurviveTheSettingsFile()
        {
            object[] settings = { new OpacitySettings(), new ScaleSettings(), new Margins(), new GDIFontSettings(), new SkinSettings(), new AppSkin() };
            foreach (object s in settings)
            {
                SettingsFile.AssertSurvivesSettingsFile(s);
                SettingsFile.AssertSurvivesSettingsFile(SettingsFile.Changed(s));
            }
        }
    }
}
