namespace LorroTra
{
	/// <summary>
	/// Raised by MemoryManager when free memory falls below its limit (the free megabytes).
	/// </summary>
	public delegate void FreeMemoryDelegate(object sender, int ramValue);
}
