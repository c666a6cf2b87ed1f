namespace LorroTra
{
	/// <summary>
	/// None is zero and the default; reordering renumbers the follow-up actions.
	/// </summary>
	public enum WebConfigAfterMessageExecutionAction
	{
		None,
		RestartApp,
		RebootSystem,
		ShutdownSystem
	}
}
