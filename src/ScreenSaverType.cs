namespace LorroTra
{
	/// <summary>
	/// What the app window shows when its screen saver timer runs out; None switches it off.
	/// </summary>
	public enum ScreenSaverType
	{
		None,
		Player,
		RunScrFile,
		ImagesFromDirectory
	}
}
