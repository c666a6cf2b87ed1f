using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Threading;

namespace LorroTra
{
   /// <summary>
   /// Wraps a DispatcherTimer with an interval in seconds and a switch that Start honours.
   /// Subscribers receive this wrapper as the sender.
   /// </summary>
   [LicenseProvider(typeof(Protection.LicenseProvider))]
   //===========================================================================
   /// <summary>
   /// Implements a timer that supports recurring events 
   /// </summary>
   public class Timer
   {
      #region Public Fields

      private TimerTickDelegate tick;
      private DispatcherTimer dispatcherTimer;
      private bool enabled;
      private double interval;
      
      //-------------------------------------------------------------------------
      /// <summary>
      /// Gets or sets the event delegate that is called by the DispatcherTimer.
      /// </summary>
      public event TimerTickDelegate Tick
      {
         // Lock-free subscription. The new list is swapped in only if tick still holds the value
         // read, and otherwise the loop retries. A plain assignment could lose a handler added by
         // another thread in between.
         add
         {
            TimerTickDelegate recurringEventDelegate;
            TimerTickDelegate initialDelegate = this.tick;
            do
            {
               recurringEventDelegate = initialDelegate;
               TimerTickDelegate newDelegate = (TimerTickDelegate)Delegate.Combine(recurringEventDelegate, value);
               initialDelegate = System.Threading.Interlocked.CompareExchange<TimerTickDelegate>(ref this.tick, newDelegate, recurringEventDelegate);
            }
            while (!ReferenceEquals(initialDelegate, recurringEventDelegate));
         }
         // Same compare-and-retry loop as add, so a concurrent add or remove is never overwritten.
         remove
         {
            TimerTickDelegate recurringEventDelegate;
            TimerTickDelegate initialDelegate = this.tick;
            do
            {
               recurringEventDelegate = initialDelegate;
               TimerTickDelegate newDelegate = (TimerTickDelegate)Delegate.Remove(recurringEventDelegate, value);
               initialDelegate = System.Threading.Interlocked.CompareExchange<TimerTickDelegate>(ref this.tick, newDelegate, recurringEventDelegate);
            }
            while (!ReferenceEquals(initialDelegate, recurringEventDelegate));
         }
      }
      #endregion Public Fields

      #region Public Properties

      /// <summary>
      /// Gets or sets a value indicating whether the timer is enabled.
      /// </summary>
      public bool Enabled
      {
         get { return enabled; }
         // Only stored. A change takes effect at the next Start or Reset, not on a running timer.
         set { enabled = value; }
      }
      /// <summary>
      /// Gets or sets the time in seconds between recurring events.
      /// </summary>
      public double Interval
      {
         get { return interval; }
         // Only stored. A change takes effect at the next Start or Reset, not on a running timer.
         set { interval = value; }
      }

      #endregion Public Properties

      #region Public Constructors

      static Timer()
      {
         LicenseManager.Validate(typeof(Timer));
      }

      /// <summary>
      /// Initializes a new instance of the Timer class.
      /// Defaults: Enabled = false, Interval = 0
      /// </summary>
      public Timer()
      {
         Protection.Runtime.Initialize();
         this.tick = null;
         this.dispatcherTimer = null;
         this.enabled = false;
         this.interval = 0;

         // A DispatcherTimer binds to the dispatcher of the thread that creates it, so ticks run
         // on that thread. Create the Timer on the UI thread if handlers touch the UI.
         this.dispatcherTimer = new DispatcherTimer();
         this.dispatcherTimer.Tick += new EventHandler(this.dispatcherTimer_Tick);
      }
      /// <summary>
      /// Initializes a new instance of the Timer class.
      /// </summary>
      /// <param name="enabled">Specifies whether the timer is enabled</param>
      /// <param name="interval">Specifies the recurring event interval in seconds</param>
      public Timer(bool enabled, double interval)
         : this()
      {
         Protection.Runtime.Initialize();
         // this() has already run at this point, so dispatcherTimer exists before the fields are
         // overwritten.
         this.enabled = enabled;
         this.interval = interval;
      }

      #endregion Public Constructors

      #region Public Methods
      //---------------------------------------------------------------------
      /// <summary>
      /// Free allocated resources
      /// </summary>
      public void Free()
      {
         // Delegates compare equal by target and method, so this new delegate detaches the handler
         // attached in the constructor.
         this.dispatcherTimer.Tick -= new EventHandler(this.dispatcherTimer_Tick);
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Starts the timer.
      /// </summary>
      public void Start()
      {
         // Does nothing when the timer is disabled or the interval is zero or negative. A timer
         // that is already running keeps running.
         if (this.Enabled && this.Interval > 0)
         {
            // Converts seconds to whole milliseconds, truncating. For example, 2.5 becomes 2500 ms
            // and 0.0004 becomes 0 ms.
            this.dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, (int)(1000 * this.Interval));
            this.dispatcherTimer.Start();
         }
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Stops the timer.
      /// </summary>
      public void Stop()
      {
         this.dispatcherTimer.Stop();
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Stops and restarts the timer.
      /// </summary>
      public void Reset()
      {
         // Stopping first makes the new interval count from now rather than continuing the current
         // period.
         this.Stop();
         this.Start();
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Sets the state of the timer.
      /// </summary>
      /// <param name="enabled">Specifies whether the timer is enabled</param>
      /// <param name="interval">Specifies the recurring event interval in seconds</param>
      public void SetTimer(bool enabled, double interval)
      {
         this.enabled = enabled;
         this.interval = interval;
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Sets the state of the timer.
      /// </summary>
      /// <param name="timerDefinition">Specifies the timer defnition</param>
      public void SetTimer(TimerDefinition timerDefinition)
      {
         // A null definition disables the timer with a zero interval.
         if (timerDefinition == null)
            this.SetTimer(false, 0);
         else
         {
            this.enabled = timerDefinition.Enabled;
            this.interval = timerDefinition.Interval;
         }
      }
      //---------------------------------------------------------------------
      /// <summary>
      /// Sets the state of the timer.
      /// </summary>
      /// <param name="secondsInterval">Specifies the recurring event interval in seconds;
      /// 0 value means disabled</param>
      public void SetTimer(int secondsInterval)
      {
         // Any value of zero or below disables the timer. The interval is stored as given.
         this.Enabled = secondsInterval > 0 ? true : false;
         this.Interval = secondsInterval;
      }
      #endregion Public Methods

      #region Private Methods
      //---------------------------------------------------------------------
      /// <summary>
      /// Wrap the DispatcherTimer Tick event
      /// </summary>
      private void dispatcherTimer_Tick(object sender, EventArgs e)
      {
         // With no subscribers the tick is ignored. The sender passed on is this wrapper, not the
         // DispatcherTimer.
         if (null != this.tick)
            this.tick(this, e);
      }
      #endregion Private Methods
   }
}
