namespace LorroTra
{
	/// <summary>
	/// What a LAN message asks a kiosk to do; None is zero and the default. The order follows
	/// WebConfigCommand, and the number is what the kiosk records in its messages table.
	/// </summary>
	public enum LanCommand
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
