namespace LorroTra
{
	/// <summary>
	/// Where the app window puts the info bar (AppWindow.InitializeInfoBar); stored by name.
	/// </summary>
	public enum InfoBarLocation
	{
		Top,
		Bottom
	}
}
