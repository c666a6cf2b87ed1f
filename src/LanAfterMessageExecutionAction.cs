namespace LorroTra
{
	/// <summary>
	/// What a kiosk does after running a LAN message; None is zero and the default.
	/// </summary>
	public enum LanAfterMessageExecutionAction
	{
		None
	}
}
