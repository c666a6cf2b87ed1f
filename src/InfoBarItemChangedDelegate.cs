namespace LorroTra
{
	/// <summary>
	/// Raised by InfoBarItemCollection when a property of one of its items changes.
	/// </summary>
	public delegate void InfoBarItemChangedDelegate(InfoBarItemCollection sender, InfoBarItem item);
}
