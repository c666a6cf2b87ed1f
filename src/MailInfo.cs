using System;

namespace LorroTra
{
	/// <summary>
	/// One message header listed by the read-mail module; Uidl fetches the whole message later.
	/// </summary>
	public class MailInfo
	{
		public MailInfo(string from, string subject, DateTime date, string uidl)
		{
			From = from;
			Subject = subject;
			Date = date;
			Uidl = uidl;
		}

		public string From { get; set; }

		public string Subject { get; set; }

		public DateTime Date { get; set; }

		public string Uidl { get; set; }
	}
}
