namespace LorroTra
{
	/// <summary>
	/// Success is zero and the default value; keep new members at the end.
	/// </summary>
	public enum WebConfigLoginResult
	{
		Success,
		BadLogin,
		BadPassword,
		LoginExpired,
		Exception,
		BadParams,
		BadCustomer,
		CustomerExpired,
		CustomerException
	}
}
