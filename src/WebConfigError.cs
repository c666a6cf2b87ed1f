namespace LorroTra
{
	/// <summary>
	/// None is zero, the default, so an unset error reads as none.
	/// </summary>
	public enum WebConfigError
	{
		None,
		LoginError,
		DBError,
		Exception,
		CustomerException
	}
}
