/*
 * Polls available physical memory on a Windows Forms timer and raises FreeMemoryEvent when it
 * falls below the FreeMemory threshold, passing the current figure in megabytes. The constructor
 * creates the timer and wires Timer_Tick. Start arms the timer only if Enabled is true and copies
 * Interval to it at that moment, so both must be set before Start. Each tick stops the timer,
 * samples memory, may invoke handlers and restarts it. Dispose releases the timer once.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class MemoryManager : IDisposable
    {
        #region PRIVATE FIELDS

        private System.Windows.Forms.Timer _timer;
        private bool _disposed;

        private FreeMemoryDelegate _freeMemoryHandler;
        private bool _enabled;
        private int _interval;
        /// <summary>
        /// Threshold in megabytes; the default 0 never triggers the event, because an unsigned
        /// reading is never below zero.
        /// </summary>
        private int _freeMemory;

        #endregion

        #region PUBLIC EVENTS

        public event FreeMemoryDelegate FreeMemoryEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free add: combine onto a snapshot and publish only if the field still holds
                // that snapshot, otherwise retry with the value another thread stored.
                var oldHandler = _freeMemoryHandler;
                FreeMemoryDelegate assumed;
                do
                {
                    assumed = oldHandler;
                    var newHandler = (FreeMemoryDelegate)Delegate.Combine(assumed, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref _freeMemoryHandler, newHandler, assumed);
                } while (oldHandler != assumed);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same retry loop as add; removing a handler that is not subscribed leaves the
                // list unchanged.
                var oldHandler = _freeMemoryHandler;
                FreeMemoryDelegate assumed;
                do
                {
                    assumed = oldHandler;
                    var newHandler = (FreeMemoryDelegate)Delegate.Remove(assumed, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref _freeMemoryHandler, newHandler, assumed);
                } while (oldHandler != assumed);
            }
        }
        #endregion

        #region PUBLIC PROPERTIES

        public bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _enabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _enabled = value; }
        }

        public int Interval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _interval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _interval = value; }
        }

        public int FreeMemory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _freeMemory; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _freeMemory = value; }
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// If validation throws here, the type fails to initialize and no instance can be created
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MemoryManager() => System.ComponentModel.LicenseManager.Validate(typeof(MemoryManager));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryManager()
        {
            Protection.Runtime.Initialize();

            _timer = null;
            _disposed = false;

            _freeMemoryHandler = null;
            _enabled = false;
            _interval = C.Intervals.MemoryManager;
            _freeMemory = 0;

            _timer = new System.Windows.Forms.Timer();
            _timer.Tick += new EventHandler(Timer_Tick);
        }

        #endregion

        #region PUBLIC METHODS

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Setting Enabled to true later has no effect until Start is called again, and setting
            // it to false does not stop a running timer.
            if (!Enabled)
                return;

            // The Forms timer counts in milliseconds and rejects values below 1, so a zero or
            // negative Interval throws here.
            _timer.Interval = Interval;
            _timer.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // The null check lets Stop be called after Dispose without error.
            if (_timer != null)
                _timer.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _timer.Dispose();
                }

                // Nulling the timer makes any later Stop a no-op.
                _timer = null;
                _disposed = true;
            }
        }

        #endregion

        #region PRIVATE METHODS

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first means the next interval is counted from the end of this tick's work.
            _timer.Stop();

            // Bytes are converted to whole megabytes with truncation, e.g. 3,221,225,472 bytes
            // becomes 3072.
            ulong availableMemory = new Microsoft.VisualBasic.Devices.ComputerInfo().AvailablePhysicalMemory / 1024 / 1024;

            // With FreeMemory set to 512 and 400 MB available, handlers receive 400.
            if (availableMemory < (ulong)FreeMemory)
            {
                if (_freeMemoryHandler != null)
                    _freeMemoryHandler(this, (int)availableMemory);
            }
            _timer.Start();
        }

        #endregion
    }
}
