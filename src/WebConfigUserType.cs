namespace LorroTra
{
	/// <summary>
	/// Values are implicit from zero, so reordering changes each role's number.
	/// </summary>
	public enum WebConfigUserType
	{
		Administrator,
		Manager,
		Observer
	}
}
