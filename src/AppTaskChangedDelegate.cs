namespace LorroTra
{
	/// <summary>
	/// Raised by AppTaskCollection when a property of one of its tasks changes.
	/// </summary>
	public delegate void AppTaskChangedDelegate(AppTaskCollection sender, AppTask task);
}
