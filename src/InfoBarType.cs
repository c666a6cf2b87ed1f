namespace LorroTra
{
	/// <summary>
	/// App: the bar shows the configured items; Trial: the fixed demo text of an unlicensed copy.
	/// </summary>
	public enum InfoBarType
	{
		App,
		Trial
	}
}
