namespace LorroTra
{
	/// <summary>
	/// None is zero and the default; append new commands after the last.
	/// </summary>
	public enum WebConfigCommand
	{
		None,
		SendSettings,
		SendSettingsWithUserFiles,
		UpdateSettings,
		UpdateSettingsWithUserFiles,
		SendScreenCapture,
		SendAppEvents,
		SendClickCounter,
		SendWebBrowserReport
	}
}
