/*
 * Holds the settings of one player: enabled state, name, schedule, events, background, playback
 * area, mode, repetition count and playback time. Each setter stores the value and raises
 * PropertyChanged with the property's name without comparing it to the old value, so listeners are
 * notified even on an unchanged assignment. Schedule, Events and Background are created empty on
 * first read, so their getters never return null. GetUserFiles walks the background and each event
 * to gather the files they use.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LorroTra
{

	/// <summary>
	/// Player parameters.
	/// </summary>
	public class PlayerSettings : INotifyPropertyChanged
	{
#region Properties
		/// <summary>
		/// Switches the player into enabled (true) or disabled (false) mode.
		/// </summary>
		public bool Enabled {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Enabled; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Enabled = value;
				OnPropertyChanged("Enabled");
			}
		}

		/// <summary>
		/// Displayed player name.
		/// </summary>
		public string Name {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Name; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Name = value;
				OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Playback schedule.
		/// </summary>
		public PlayerSchedule Schedule {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Lazy creation is silent: no PropertyChanged is raised, and assigning null only
				// makes the next read create a fresh, empty schedule.
				if (m_Schedule == null) m_Schedule = new PlayerSchedule();
				return m_Schedule;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Schedule = value;
				OnPropertyChanged("Schedule");
			}
		}

		/// <summary>
		/// List of playback events.
		/// </summary>
		public List<PlayerEvent> Events {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Only replacing the whole list raises PropertyChanged; adding or removing events
				// in the returned list goes unnoticed by listeners.
				if (m_Events == null) m_Events = new List<PlayerEvent>();
				return m_Events;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Events = value;
				OnPropertyChanged("Events");
			}
		}

		/// <summary>
		/// Playback background.
		/// </summary>
		public Background Background {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// Reading through this getter, as GetUserFiles does, creates a missing background
				// instead of dereferencing null.
				if (m_Background == null) m_Background = new Background();
				return m_Background;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Background = value;
				OnPropertyChanged("Background");
			}
		}

		/// <summary>
		/// Playback area.
		/// </summary>
		public System.Windows.Rect Bounds {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_Bounds; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_Bounds = value;
				OnPropertyChanged("Bounds");
			}
		}

		/// <summary>
		/// Playback mode.
		/// </summary>
		public PlayerPlayMode PlayMode {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_PlayMode; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_PlayMode = value;
				OnPropertyChanged("PlayMode");
			}
		}

		/// <summary>
		/// Playback repeat number.
		/// </summary>
		public int RepetitionsNumber {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_RepetitionsNumber; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// No range check is made; the value is stored as given, including zero or negative
				// numbers.
				m_RepetitionsNumber = value;
				OnPropertyChanged("RepetitionsNumber");
			}
		}

		/// <summary>
		/// Playback time.
		/// </summary>
		public System.TimeSpan PlaybackTime {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return m_PlaybackTime; }
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				m_PlaybackTime = value;
				OnPropertyChanged("PlaybackTime");
			}
		}
#endregion // Properties

#region Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="PlayerSettings"/> class.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PlayerSettings()
		{
			// Schedule, Events and Background start as null and are built by their getters on
			// demand; Bounds and PlaybackTime keep their field defaults, a Rect at 0,0 with zero
			// size and TimeSpan.Zero, while PlayMode starts as Infinite.
			m_Enabled = false;
			m_Name = "";
			m_Schedule = null;
			m_Events = null;
			m_Background = null;
			m_PlayMode = PlayerPlayMode.Infinite;
			m_RepetitionsNumber = 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnPropertyChanged(string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Returns a collection of the player-used file names.
		/// </summary>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<string> GetUserFiles()
		{
			List<string> result = new List<string>();
			// Background files come first, then each event's files in list order; duplicates are
			// kept, so a file used twice appears twice.
			result.AddRange(Background.GetUserFiles());
			foreach (PlayerEvent playerEvent in Events)
			{
				result.AddRange(playerEvent.GetUserFiles());
			}
			return result;
		}
#endregion // Methods

#region Fields

		/// <summary>
		/// Raised by every property setter; changes made inside Schedule, Background or the events
		/// themselves are not relayed through it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		bool m_Enabled;
		string m_Name;
		PlayerSchedule m_Schedule;
		List<PlayerEvent> m_Events;
		Background m_Background;
		System.Windows.Rect m_Bounds;
		PlayerPlayMode m_PlayMode;
		int m_RepetitionsNumber;
		System.TimeSpan m_PlaybackTime;
#endregion // Fields
	}
}
