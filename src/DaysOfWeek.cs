using System;

namespace LorroTra
{
	/// <summary>
	/// Days a task, info bar item or player schedule runs on; None means every day. Stored by name.
	/// </summary>
	[Flags]
	public enum DaysOfWeek
	{
		None = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 4,
		Thursday = 8,
		Friday = 16,
		Saturday = 32,
		Sunday = 64
	}
}
