/*
 * Plain data holders whose only behavior is default values and null replacement. WebConfigParam
 * records machine facts when it is constructed and also holds customer, kiosk, group and user
 * fields. WebConfigCustomer and WebConfigServerParams are flat settings, and FTPServerSettings
 * groups three ServerSettingsItem values. Many reference-typed properties keep a backing field
 * whose getter swaps null for an empty string, an empty list or a new object, so readers never get
 * null even after null is assigned. No call order is needed.
 */
using System;
using System.Collections.Generic;

namespace LorroTra
{
	public class WebConfigParam
	{
		public string System_MAC { get ; set ; }
		/// <summary>
		/// The System_* initializers run once, when the object is constructed, and these properties
		/// have no setter. Their values therefore describe the machine and moment of construction,
		/// not the moment they are read.
		/// </summary>
		public string System_User { get ; } = Environment.UserName;
		public string System_MachineName { get ; } = Environment.MachineName;
		public DateTime System_DateTime { get ; } = DateTime.Now;
		public OperatingSystem System_OSVersion { get ; } = Environment.OSVersion;
		public bool System_Is64BitOS { get ; } = Environment.Is64BitOperatingSystem;

		public string CustomerID { get ; set ; } = "";
		public int UserID { get ; set ; } = 0;
		public string Login { get ; set ; } = "";
		public string Password { get ; set ; } = "";

		public string AppToken { get ; set ; } = "";
		public int AppID { get ; set ; } = 0;
		public string SerialNumber { get ; set ; } = "";
		public bool ImportUserFiles { get ; set ; } = false;
		/// <summary>
		/// Unlike most other strings in this class, FtpFilePath starts as null, so callers must
		/// check it for null rather than for an empty string.
		/// </summary>
		public string FtpFilePath { get ; set ; } = null;

		/// <summary>
		/// Assigning null is allowed. The next read stores "" in the backing field and returns it,
		/// so KioskName = null makes KioskName return "". The other Kiosk and Group string
		/// properties work the same way.
		/// </summary>
		public string KioskName 
		{
			get
			{
				if (_KioskName == null)
					_KioskName = "";
				return _KioskName;
			}
			set
			{
				_KioskName = value;
			}
		}
		private string _KioskName = "";
		
		public string KioskInfo 
		{
			get
			{
				if (_KioskInfo == null)
					_KioskInfo = "";
				return _KioskInfo;
			}
			set
			{
				_KioskInfo = value;
			}
		}
		private string _KioskInfo = "";
		
		public string KioskStreet 
		{
			get
			{
				if (_KioskStreet == null)
					_KioskStreet = "";
				return _KioskStreet;
			}
			set
			{
				_KioskStreet = value;
			}
		}
		private string _KioskStreet = "";
		
		public string KioskCity 
		{
			get
			{
				if (_KioskCity == null)
					_KioskCity = "";
				return _KioskCity;
			}
			set
			{
				_KioskCity = value;
			}
		}
		private string _KioskCity = "";
		
		public string KioskCountry 
		{
			get
			{
				if (_KioskCountry == null)
					_KioskCountry = "";
				return _KioskCountry;
			}
			set
			{
				_KioskCountry = value;
			}
		}
		private string _KioskCountry = "";
		
		public int KioskID { get ; set ; } = 0;
		/// <summary>
		/// The list is created on first read and kept in the field. Items added to the returned
		/// list persist: KiosksID.Add(5) followed by KiosksID.Count gives 1. Setting null makes the
		/// next read create a new empty list.
		/// </summary>
		public List<int> KiosksID
		{
			get
			{
				if (_KiosksID == null)
					_KiosksID = new List<int>();
				return _KiosksID;
			}
			set
			{
				_KiosksID = value;
			}
		}
		private List<int> _KiosksID = null;
		
		public string KioskSerial
		{
			get
			{
				if (_KioskSerial == null)
					_KioskSerial = "";
				return _KioskSerial;
			}
			set
			{
				_KioskSerial = value;
			}
		}
		private string _KioskSerial = "";
		
		public int GroupID { get ; set ; } = 0;
		public string GroupName
		{
			get
			{
				if (_GroupName == null)
					_GroupName = "";
				return _GroupName;
			}
			set
			{
				_GroupName = value;
			}
		}
		private string _GroupName = "";
		
		public string GroupInfo
		{
			get
			{
				if (_GroupInfo == null)
					_GroupInfo = "";
				return _GroupInfo;
			}
			set
			{
				_GroupInfo = value;
			}
		}
		private string _GroupInfo = "";
		
		public int User_UserTypeID { get ; set ; } = 0;
		public string User_Login { get ; set ; } = "";
		public string User_Password { get ; set ; } = "";
		public string User_FirstName { get ; set ; } = "";
		public string User_LastName { get ; set ; } = "";
		public string User_Email { get ; set ; } = "";
		public string User_Phone { get ; set ; } = "";
		public string User_Info { get ; set ; } = "";
		
		public DateTime User_InitDate { get ; set ; } = DateTime.MinValue;
		public DateTime User_EndDate { get ; set ; } = DateTime.MinValue;
		public bool User_UnlimitedTime { get ; set ; } = false;
		public int User_UserID { get ; set ; } = 0;
		/// <summary>
		/// User_KiosksID and User_GroupsID use the same lazy list pattern as KiosksID, so their
		/// returned lists can be modified in place.
		/// </summary>
		public List<int> User_KiosksID
		{
			get
			{
				if (_User_KiosksID == null)
					_User_KiosksID = new List<int>();
				return _User_KiosksID;
			}
			set
			{
				_User_KiosksID = value;
			}
		}
		private List<int> _User_KiosksID = null;
		
		public List<int> User_GroupsID
		{
			get
			{
				if (_User_GroupsID == null)
					_User_GroupsID = new List<int>();
				return _User_GroupsID;
			}
			set
			{
				_User_GroupsID = value;
			}
		}
		private List<int> _User_GroupsID = null;
		
		public int User_KioskID { get ; set ; } = 0;
		public int User_GroupID { get ; set ; } = 0;
		public bool User_AllKiosks { get ; set ; } = false;

		/// <summary>
		/// The message object is created on first access, so Message.X can be read without a null
		/// check. Assigning null makes the next read create a fresh instance.
		/// </summary>
		public WebConfigMessage Message
		{
			get
			{
				if (_Message == null)
					_Message = new WebConfigMessage();
				return _Message;
			}
			set
			{
				_Message = value;
			}
		}
		private WebConfigMessage _Message;
	}
	
	public class WebConfigCustomer
	{
		public string CustomerID { get ; set ; } = "";
		public string Name { get ; set ; } = "";
		public string Info { get ; set ; } = "";
		
		public int AppID { get ; set ; } = 0;
		public int MaxKiosks { get ; set ; } = 0;
		public string Purchases { get ; set ; } = "";
		public DateTime InitDate { get ; set ; } = DateTime.MinValue;
		public DateTime EndDate { get ; set ; } = DateTime.MinValue;
		public bool UnlimitedTime { get ; set ; } = false;
		
		public string FtpHost { get ; set ; } = "";
		public string FtpUser { get ; set ; } = "";
		public string FtpPassword { get ; set ; } = "";
	}
	
	/// <summary>
	/// Every string here defaults to null rather than "", so an unset value is null. Result starts
	/// as false.
	/// </summary>
	public class WebConfigServerParams
	{
		public string SerialNumber { get ; set ; } = null;
		public string CustomerID { get ; set ; } = null;
		public string ServerUrl { get ; set ; } = null;
		
		public bool Result { get ; set ; } = false;
	}
	
	public class FTPServerSettings
	{
		/// <summary>
		/// Server, User and Password each create their ServerSettingsItem on first read. A new
		/// FTPServerSettings therefore returns usable items without any setup.
		/// </summary>
		public ServerSettingsItem Server
		{
			get
			{
				if (_Server == null)
					_Server = new ServerSettingsItem();
				return _Server;
			}
			set
			{
				_Server = value;
			}
		}
		private ServerSettingsItem _Server;
		
		public ServerSettingsItem User
		{
			get
			{
				if (_User == null)
					_User = new ServerSettingsItem();
				return _User;
			}
			set
			{
				_User = value;
			}
		}
		private ServerSettingsItem _User;
		
		public ServerSettingsItem Password
		{
			get
			{
				if (_Password == null)
					_Password = new ServerSettingsItem();
				return _Password;
			}
			set
			{
				_Password = value;
			}
		}
		private ServerSettingsItem _Password;
		
		/// <summary>
		/// True when at least one item is Enabled. For example, if only User.Enabled is set, the
		/// result is true. Reading this property goes through the lazy getters, so it creates any
		/// of the three items that are still null.
		/// </summary>
		public bool IsChanged
		{
			get
			{
				return Server.Enabled || User.Enabled || Password.Enabled;
			}
		}
	}
}
