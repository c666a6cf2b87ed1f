namespace LorroTra
{
	/// <summary>
	/// Raised by MailProviderCollection when a property of one of its providers changes.
	/// </summary>
	public delegate void MailProviderChangedDelegate(MailProviderCollection sender, MailProvider provider);
}
