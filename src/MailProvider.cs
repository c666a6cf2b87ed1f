/*
 * Holds one email provider's settings: an enabled flag, a localized display name, and the POP3
 * host, port and SSL flag. Every public setter stores its value and then raises PropertyChanged
 * with the property's name, so bound views refresh. The copy constructor also goes through those
 * setters. When the name dictionary's value is empty, the display name falls back to a configured
 * default text, and ToString returns that name. A static constructor validates the license once,
 * before the type is first used.
 */
namespace LorroTra
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Newtonsoft.Json;

	[LicenseProvider(typeof(Protection.LicenseProvider))]
	public class MailProvider : INotifyPropertyChanged
	{
		bool enabled;
		TextDictionary name;
		String pop3Server;
		int pop3Port;
		bool pop3Ssl;
 
		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailProvider()
		{
			enabled = false;
			name = null;
			pop3Server = null;
			// 110 is the plain POP3 port. The copy constructor repeats these same defaults before
			// it copies anything.
			pop3Port = 110;
			pop3Ssl = false;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public MailProvider(MailProvider mp)
		{
			enabled = false;
			name = null;
			pop3Server = null;
			pop3Port = 110;
			pop3Ssl = false;
			// A null source leaves the provider with the defaults above. Reading mp.NameDictionary
			// creates an empty dictionary on the source if it had none, so the new dictionary is
			// never built from null.
			if (mp == null) return;
			Enabled = mp.Enabled;
			NameDictionary = new TextDictionary(mp.NameDictionary);
			POP3_Host = mp.POP3_Host;
			POP3_Port = mp.POP3_Port;
			POP3_SSL = mp.POP3_SSL;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{	
			return Name;
		}

		public bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enabled; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enabled = value; OnPropertyChanged("Enabled"); }
		}

		public TextDictionary NameDictionary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { if (name == null) { name = new TextDictionary(); } return name; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { name = value; OnPropertyChanged("NameDictionary"); }
		}

		[JsonIgnore]
		public String Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (X.String.IsEmpty(NameDictionary.Value)) return App.ConfigText("Hint.Settings.EmailProvider.DefaultName");
				return NameDictionary.Value;
			}
		}

		public String POP3_Host
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pop3Server; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { pop3Server = value; OnPropertyChanged("POP3_Host"); }
		}

		public int POP3_Port
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pop3Port; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { pop3Port = value; OnPropertyChanged("POP3_Port"); }
		}

		public bool POP3_SSL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pop3Ssl; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { pop3Ssl = value; OnPropertyChanged("POP3_SSL"); }
		}
   
		[MethodImpl(MethodImplOptions.NoInlining)]
		static MailProvider()
		{
			LicenseManager.Validate(typeof(MailProvider));
		}
	}
}
