namespace LorroTra
{
	/// <summary>
	/// Parameters of the SendNotifyMail task action: the address App.SendNotifyMail writes to.
	/// </summary>
	public class AppTaskSendNotifyMailParams
	{
		public string EmailAddress { get; set; }
	}
}
