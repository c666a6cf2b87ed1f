/*
 * Holds one scheduled task's settings: whether it is enabled, a time, the days of the week,
 * optional start and end dates, an action, and the parameters for a notification mail. Every
 * setter stores its value and then raises PropertyChanged with the property's name, so bound views
 * refresh. The two enum properties are written to JSON as names rather than numbers. The mail
 * parameters object is created on first read, so readers never see null.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using LorroTra.Properties;

namespace LorroTra
{
	#region APP TASK
	//::::::::::::::::::::::::::
	//:	APP TASK	:
	//::::::::::::::::::::::::::
	
	public class AppTask : INotifyPropertyChanged
	{
		#region EVENTS
		/// <summary>
		/// Stays null until a listener subscribes, which is why OnPropertyChanged checks it before
		/// raising.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		
		#region PUBLIC MEMBERS
		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				m_Enabled = value;
				this.OnPropertyChanged("Enabled");
			}
		}
		bool m_Enabled;
		
		public DateTime Time
		{
			get
			{
				return m_Time;
			}
			set
			{
				m_Time = value;
				this.OnPropertyChanged("Time");
			}
		}
		/// <summary>
		/// The constructor overwrites this with the current time, so MinValue only lasts while the
		/// object is being built.
		/// </summary>
		DateTime m_Time = DateTime.MinValue;
		
		/// <summary>
		/// StringEnumConverter writes the enum as its name text. Saved JSON therefore stays
		/// readable, but renaming a member breaks loading of older files.
		/// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public DaysOfWeek DaysOfWeek
		{
			get
			{
				return m_DaysOfWeek;
			}
			set
			{
				m_DaysOfWeek = value;
				this.OnPropertyChanged("DaysOfWeek");
			}
		}
		DaysOfWeek m_DaysOfWeek = LorroTra.DaysOfWeek.None;
		
		public bool StartDateEnabled
		{
			get
			{
				return m_StartDateEnabled;
			}
			set
			{
				m_StartDateEnabled = value;
				this.OnPropertyChanged("StartDateEnabled");
			}
		}
		bool m_StartDateEnabled;
		
		public bool EndDateEnabled
		{
			get
			{
				return m_EndDateEnabled;
			}
			set
			{
				m_EndDateEnabled = value;
				this.OnPropertyChanged("EndDateEnabled");
			}
		}
		bool m_EndDateEnabled;
		
		public DateTime StartDate
		{
			get
			{
				return m_StartDate;
			}
			set
			{
				m_StartDate = value;
				this.OnPropertyChanged("StartDate");
			}
		}
		/// <summary>
		/// Both date fields are set to the current local time here and again in the constructor.
		/// </summary>
		DateTime m_StartDate = DateTime.Now;
		
		public DateTime EndDate
		{
			get
			{
				return m_EndDate;
			}
			set
			{
				m_EndDate = value;
				this.OnPropertyChanged("EndDate");
			}
		}
		DateTime m_EndDate = DateTime.Now;
		
		[Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public AppTaskActionType Action
		{
			get
			{
				return m_Action;
			}
			set
			{
				m_Action = value;
				this.OnPropertyChanged("Action");
			}
		}
		AppTaskActionType m_Action = AppTaskActionType.None;
		
		public AppTaskSendNotifyMailParams SendNotifyMailParams
		{
			get
			{
				// Creating the object here raises no PropertyChanged, and only the setter
				// notifies. A null assigned through the setter is replaced by a fresh object on
				// the next read.
				if(m_SendNotifyMailParams == null)
					m_SendNotifyMailParams = new AppTaskSendNotifyMailParams();
				return m_SendNotifyMailParams;
			}
			set
			{
				m_SendNotifyMailParams = value;
				this.OnPropertyChanged("SendNotifyMailParams");
			}
		}
		AppTaskSendNotifyMailParams m_SendNotifyMailParams;
		#endregion
		
		#region CONSTRUCTOR
		//:::::::::::::::
		//:	CONSTRUCTOR :
		//:::::::::::::::
		public AppTask()
		{
			// These assignments go through the setters, but no handler can be attached yet during
			// construction, so no event reaches anyone.
			this.Enabled				= false;
			this.Time					= DateTime.Now;
			this.Action					= AppTaskActionType.None;
			this.DaysOfWeek				= LorroTra.DaysOfWeek.None;
			this.StartDateEnabled		= false;
			this.StartDate				= DateTime.Now;
			this.EndDateEnabled			= false;
			this.EndDate				= DateTime.Now;
		}
		#endregion
		
		#region PROPERTY CHANGED
		//:::::::::::::::::::::::
		//:	PROPERTY CHANGED :
		//:::::::::::::::::::::::
		protected void OnPropertyChanged(String propertyName)
		{
			// Without this check, raising the event with no subscribers would throw a
			// NullReferenceException.
			if(this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
	#endregion
}
