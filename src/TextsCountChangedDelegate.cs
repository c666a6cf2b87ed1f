namespace LorroTra
{
	/// <summary>
	/// Raised by InfoBarWFCtrl when the number of texts on the bar changes.
	/// </summary>
	public delegate void TextsCountChangedDelegate(object sender, int count);
}
