namespace LorroTra
{
	/// <summary>
	/// What a scheduled task does when its time comes (WatchDogManager.TaskManager_TaskExecuteEvent);
	/// stored by name.
	/// </summary>
	public enum AppTaskActionType
	{
		None,
		RebootComputer,
		ShutDownComputer,
		RestartApp,
		SendNotifyMail
	}
}
