/*
 * Runs a timed sequence of player events on a canvas. A one-second schedule timer calls Play when
 * the schedule accepts the current date and Stop when it no longer does. Play loads the events
 * into a stack, and a one-second event timer pops each event whose start offset has elapsed since
 * startTime and hands it to a new PlayerEventExecutor. When the stack is empty and no executor is
 * still running, the play mode decides whether to run the sequence again or stop. Stop hides the
 * control, halts timers and executors, clears the canvas and raises ExitPlayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace LorroTra
{
    /// <summary>
    /// Interaction logic for PlayerControl.xaml
    /// </summary>
	[System.ComponentModel.LicenseProviderAttribute(typeof(Protection.LicenseProvider))]
	public partial class PlayerControl : UserControl
	{
		//----------------------------------------------------------------------------------------------------------
		#region Events
		//----------------------------------------------------------------------------------------------------------

		/// <summary>
		/// Occurs when the player requires to be closed.
		/// </summary>
		public event ExitPlayerDelegate ExitPlayer;

		#endregion

		//----------------------------------------------------------------------------------------------------------
		#region Properties
		//----------------------------------------------------------------------------------------------------------

		/// <summary>
		/// Gets a list of current player event executors.
		/// </summary>
		public List<PlayerEventExecutor> Executors
		{
			// Creates the list on first access, so callers never see null.
			get
			{
				if (_Executors == null)
					_Executors = new List<PlayerEventExecutor>();

				return _Executors;
			}
			set => _Executors = value;
		}

		private PlayerSettings playerSettings;
		private PlayerAppWindow playerWindow;
		private bool started;
		private DispatcherTimer scheduleTimer;
		private DispatcherTimer eventTimer;
		private DateTime startTime;
		private DateTime displayTime;
		private Stack<PlayerEvent> restStack;
		/// <summary>
		/// Incremented on every Play call on this instance; Repeat mode compares it against
		/// RepetitionsNumber.
		/// </summary>
		private int playCount;
		private List<PlayerEventExecutor> _Executors;

		public Canvas MainPanel => canvas;
		public PlayerSettings PlayerSettings => playerSettings;

		#endregion

		//----------------------------------------------------------------------------------------------------------
		#region Constructors
		//----------------------------------------------------------------------------------------------------------

		static PlayerControl()
		{
			System.ComponentModel.LicenseManager.Validate(typeof(PlayerControl));
		}

		/// <summary>
		/// Initializes a new instance of PlayerControl.
		/// </summary>
		public PlayerControl()
		{
			InitializeComponent();
			playerSettings = null;
			playerWindow = null;
			started = false;
			scheduleTimer = new DispatcherTimer();
			eventTimer = new DispatcherTimer();
			restStack = null;
			playCount = 0;
			ExitPlayer = null;
			_Executors = null;

			// Stays collapsed until Play makes it visible.
			Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Initializes a new instance of PlayerControl with the given arguments.
		/// <para/> "playerSettings" The instance of a PlayerSettings class to be displayed.
		/// <para/> "playerWindow" The instance of a PlayerAppWindow to display this player.
		/// </summary>
		public PlayerControl(PlayerSettings playerSettings, PlayerAppWindow playerWindow)
			: this()
		{
			this.playerSettings = playerSettings;

			if (this.playerSettings != null)
			{
				// Sorting and then reversing leaves the list in reverse order. Play pushes it onto
				// a stack, which puts the first event of the sorted order on top. The settings'
				// own list is reordered in place.
				this.playerSettings.Events.Sort();
				this.playerSettings.Events.Reverse();
			}

			this.playerWindow = playerWindow;
			scheduleTimer.Interval = new TimeSpan(0, 0, 1);
			scheduleTimer.Tick += new EventHandler(scheduleTimer_Tick);
			eventTimer.Interval = new TimeSpan(0, 0, 1);
			eventTimer.Tick += new EventHandler(eventTimer_Tick);

		}

		#endregion

		//----------------------------------------------------------------------------------------------------------
		#region Public Methods
		//----------------------------------------------------------------------------------------------------------

		/// <summary>
		/// Inits the process of run player according to the user settings playerSettings.
		/// </summary>
		public void InitPlayer()
		{
			started = false;
			scheduleTimer.Start();
			eventTimer.Stop();
			// FixedTime mode measures total playback time from this moment, across all restarts.
			displayTime = DateTime.Now;
		}

		/// <summary>
		/// Starts to play.
		/// </summary>
		public void Play()
		{
			startTime = DateTime.Now;

			if (playerSettings != null)
			{
				playCount++;

				Background = playerSettings.Background.GetBrush();

				// Each run starts with a fresh stack holding every event.
				restStack = new Stack<PlayerEvent>();

				foreach (PlayerEvent evt in playerSettings.Events)
					restStack.Push(evt);

				if (Visibility != Visibility.Visible)
					Visibility = Visibility.Visible;

				started = true;

				eventTimer.Start();
			}
		}

		/// <summary>
		/// Stops the player.
		/// </summary>
		public void Stop()
		{
			Visibility = Visibility.Hidden;
			eventTimer.Stop();
			scheduleTimer.Stop();
			started = false;

			// parar todos os players de eventos
			foreach (PlayerEventExecutor exec in Executors)
				exec.Stop();

			Executors.Clear();

			if (restStack != null)
				restStack.Clear();

			canvas.Children.Clear();

			// Raised on every stop, including stops caused by the schedule or play mode.
			if (ExitPlayer != null)
				ExitPlayer(this);
		}

		public void ExecuteEvent(PlayerEvent playerEvent)
		{
			if (playerEvent == null)
			{
				return;
			}

			PlayerEventExecutor exec = new PlayerEventExecutor();
			exec.PlayerControl = this;
			exec.PlayerEvent = playerEvent;
			// Lets the executor remove itself from Executors when it finishes.
			exec.ExitPlayerEventExecutor += new ExitPlayerEventExecutorDelegate(exec_ExitPlayerEventExecutor);

			Executors.Add(exec);

			exec.Execute();
		}

		#endregion

		//----------------------------------------------------------------------------------------------------------
		#region Private Methods
		//----------------------------------------------------------------------------------------------------------
		/// <summary>
		/// Event handler that start running the events at the right times.
		/// </summary>
		private void scheduleTimer_Tick(object sender, EventArgs e)
		{
			// Stopping the timer during the check and restarting it afterwards means the schedule
			// keeps being polled even after Stop. That is how a stopped player starts again when
			// the schedule next accepts the date.
			scheduleTimer.Stop();

			if (playerSettings != null)
			{
				if (playerSettings.Schedule.VerifyDate(DateTime.Now))
				{
					if (!started)
						Play();
				}
				else
				{
					if (started)
						Stop();
				}
			}

			scheduleTimer.Start();
		}

		private void eventTimer_Tick(object sender, EventArgs e)
		{
			// Returns before stopping the timer, so without settings it keeps ticking.
			if(playerSettings == null)
				return;

			eventTimer.Stop();

	        // The FixedTime limit is checked before any events, ending playback once the time
	        // since InitPlayer exceeds PlaybackTime.
	        if (playerSettings.PlayMode == PlayerPlayMode.FixedTime)
		        if (DateTime.Now - displayTime > playerSettings.PlaybackTime)
				{
			        Stop();
					return;
				}

			while (true)
			{
				if (restStack.Count == 0)
				{
					// Keep waiting if there are Executors still running
					if (Executors.Count > 0)
						break;

					// When Play runs here, it restarts the event timer, so the return below skips
					// nothing. When Stop runs, the timer stays stopped.
					if (playerSettings.PlayMode == PlayerPlayMode.FixedTime || playerSettings.PlayMode == PlayerPlayMode.Infinite)
					{
						Play();
					}
					else if (playerSettings.PlayMode == PlayerPlayMode.Once)
					{
						Stop();
					}
					else if (playerSettings.PlayMode == PlayerPlayMode.Repeat)
					{
						// With RepetitionsNumber 3, the sequence plays on counts 1, 2 and 3, and
						// then 3 > 3 fails, so playback stops after three runs.
						if (playerSettings.RepetitionsNumber > playCount)
							Play();
						else
							Stop();
					}

					return;
				}

				PlayerEvent evt = restStack.Peek();

                TimeSpan elapsedTime = DateTime.Now - startTime;

				// Only the top event is checked, so later events wait until the one above them is
				// due. Several due events can be started in the same tick.
				if (elapsedTime >= evt.StartTime)
				{
					ExecuteEvent(restStack.Pop());
				}
				else
				{
					break;
				}
			}

			// Reached after a break, while events are still pending or executors are still
			// running.
			eventTimer.Start();
		}

		private void exec_ExitPlayerEventExecutor(PlayerEventExecutor sender)
		{
			if (sender != null)
			{
				// Removing finished executors lets the empty-stack check in eventTimer_Tick tell
				// when the sequence has truly finished.
				sender.ExitPlayerEventExecutor -= new ExitPlayerEventExecutorDelegate(exec_ExitPlayerEventExecutor);
				Executors.Remove(sender);
			}
		}

		private void Control_Unloaded(object sender, RoutedEventArgs e)
		{
			Stop();
		}
		#endregion
	}
}
