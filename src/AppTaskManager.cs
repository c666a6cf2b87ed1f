using System;
using System.Timers;
using System.Collections.Generic;
using LorroTra.X;

namespace LorroTra
{
	/// <summary>
	/// Handlers receive the manager as sender and a task whose time has passed and whose weekday
	/// and date filters match.
	/// </summary>
	public delegate void TaskExecuteDelegate(object sender, AppTask task);

	public class AppTaskManager : IDisposable
	{
		#region Variables
		private System.Windows.Forms.Timer _timer = null;
		private bool _disposed = false;
		private bool _lastTaskExpired = false;
		
		private bool _enabled = false;
		private List<AppTask> _tasks = null;
		private int _interval = C.Intervals.TaskManager;
		
		private List<AppTask> _workingTasks = null;
		#endregion
		
		#region Events
		public event TaskExecuteDelegate TaskExecuteEvent = null;
		#endregion

		#region Public Properties
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }
		public List<AppTask> Tasks { get { if (_tasks == null) _tasks = new List<AppTask>(); return _tasks; } set { _tasks = value; } }
		public int Interval { get { return _interval; } set { _interval = value; } }
		[Newtonsoft.Json.JsonIgnore]
		public List<AppTask> WorkingTasks { get { if (_workingTasks == null) _workingTasks = new List<AppTask>(); return _workingTasks; } set { _workingTasks = value; } }
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor method
		/// </summary>
		public AppTaskManager()
		{
			// Create the timer
			_timer = new System.Windows.Forms.Timer();
			_timer.Tick += new EventHandler(Timer_Tick);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Start all tasks
		/// </summary>
		public void Start()
		{
			// Check if task manager is disabled
			if (!_enabled) return;

			// Setup working tasks
			SetupWorkingTasks();

			// Check interval
			_timer.Interval = _interval;

			// Start tasks
			_timer.Start();
		}

		private void SetupWorkingTasks()
		{
			// Clear running tasks
			WorkingTasks.Clear();

			// For each task
			foreach (AppTask task in Tasks)
			{
				// Check if it's enabled
				if (task.Enabled == false) continue;

				// Check type
				if (task.Action == AppTaskActionType.None) continue;

				// Add task to running queue
				WorkingTasks.Add(task);
			}

			// If no tasks
			if (WorkingTasks.Count == 0) return;

			// Sort tasks by time
			WorkingTasks.Sort((a, b) => DateTimeUtils.CompareTime(a.Time, b.Time));

			// Mark the tasks that have expired already
			DateTime now = DateTime.Now;

			// Clear any task that has not to run
			while (WorkingTasks.Count > 0)
			{
				// Tasks whose time of day is already behind the current time are dropped, so
				// starting late never replays earlier tasks. A task equal to the current time is
				// kept.
				if (DateTimeUtils.CompareTime(now, WorkingTasks[0].Time) <= 0) break;
				WorkingTasks.RemoveAt(0);
			}
		}

		/// <summary>
		/// Stop all tasks
		/// </summary>
		public void Stop()
		{
			if (_timer != null) _timer.Stop();
		}

		#region IDisposable Members

		/// <summary>
		/// Implementation of the IDisposible interface method
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			// Ask garbage collector do not mark this object as disposed
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion

		#region Protected methods

		/// <summary>
		/// Releases the timer; may be overriden in child classes
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			// Dispose may be called more than once; later calls do nothing.
			if (!_disposed)
			{
				// This should only happen if the user called Dispose()
				if (disposing)
				{
					// Dispose unmanaged resources
					_timer.Dispose();
				}

				// Free resources
				_timer = null;

				// Mark as disposed
				_disposed = true;
			}
		}
		#endregion

		#region Events
		private void Timer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped while the list is processed so a long handler cannot cause
			// re-entrant ticks; it restarts at the end.
			_timer.Stop();
			try
			{

			// Mark time
			DateTime now = DateTime.Now;

			// Regenerate the working list at the start of every day
			if (now.Hour == 0)
			{
				// Every tick during hour zero sees Hour == 0, so this flag makes the list rebuild
				// only once per midnight hour and re-arms once the hour is over.
				if (_lastTaskExpired == false)
				{
					// Rebuilding runs the same expiry check, so only tasks later than the current
					// time of day survive into the new day.
					SetupWorkingTasks();
					_lastTaskExpired = true;
				}
			}
			else _lastTaskExpired = false;

			// Check the task with higher priority
			while (WorkingTasks.Count > 0)
			{
				// If time has not passed yet, break
				if (DateTimeUtils.CompareTime(now, WorkingTasks[0].Time) <= 0) break;

				// Pick task
				AppTask task = WorkingTasks[0];

				// Remove task from working tasks
				WorkingTasks.Remove(task);

				// Skip tasks without action
				if (task.Action == AppTaskActionType.None) continue;

				// Check Days of Week
				DaysOfWeek day = now.GetDaysOfWeek();
				// The current weekday must be one of the task's flags; None means every day.
				if (task.DaysOfWeek != DaysOfWeek.None && (day & task.DaysOfWeek) != day) continue;

				// Check Date
				if (task.StartDateEnabled == true && now < task.StartDate) continue;
				// Date limits compare full date and time, so an end date at midnight excludes the
				// rest of that day.
				if (task.EndDateEnabled == true && now > task.EndDate) continue;

				// Send task to execute
				if (TaskExecuteEvent != null) TaskExecuteEvent(this, task);
			}

			}
			finally
			{
				// Restarted even if a task handler throws, so later tasks still run.
				_timer.Start();
			}
		}
		#endregion
	}
}
