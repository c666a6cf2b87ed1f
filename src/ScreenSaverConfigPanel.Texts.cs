namespace LorroTra
{
	/// <summary>
	/// The text keys InitializeStrings looks up: the ones FormatScreenSaverConfigPanel.xaml names.
	/// </summary>
	public partial class ScreenSaverConfigPanel
	{
		const string LorroTra_Core_ScreenSaverConfigPanel_1 = "Config.ScreenSaver.Title";
		const string LorroTra_Core_ScreenSaverConfigPanel_2 = "Config.ScreenSaver.Type";
		const string LorroTra_Core_ScreenSaverConfigPanel_3 = "Config.ScreenSaver.Interval";
		const string LorroTra_Core_ScreenSaverConfigPanel_4 = "Common.Time.Mins";
		const string LorroTra_Core_ScreenSaverConfigPanel_5 = "Config.ScreenSaver.FilePath";
		const string LorroTra_Core_ScreenSaverConfigPanel_6 = "Config.ScreenSaver.ImagesDir";
		const string LorroTra_Core_ScreenSaverConfigPanel_7 = "Config.ScreenSaver.DisplayTime";
		const string LorroTra_Core_ScreenSaverConfigPanel_8 = "Common.Time.Second";
	}
}
