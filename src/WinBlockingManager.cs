using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Timers;

namespace LorroTra
{
    /// <summary>
    /// Starts a background watcher that closes forbidden windows listed in Windows.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class WinBlockingManager : IDisposable
    {
        Boolean disposed;
        Thread thread;
        __T_WBthread watcher;
        bool enabled;
        public bool Enabled { get { return this.enabled; } set { this.enabled = value; } }                
        List<WinBlockingItem> windows;
        /// <summary>
        /// Created on first read so callers never get null.
        /// </summary>
        public List<WinBlockingItem> Windows { get { if (this.windows == null) this.windows = new List<WinBlockingItem>(); return this.windows; } set { this.windows = value; } }        
        /// <summary>
        /// Интервал таймера
        /// </summary>
        int interval;
        public int Interval { get { return this.interval; } set { this.interval = value; } }
        static WinBlockingManager()
        {
            LicenseManager.Validate(typeof(WinBlockingManager));
        }
        public WinBlockingManager()
        {   
            this.disposed = false;                        
            this.thread   = null;
            this.enabled  = false;
            this.windows  = null;
            // Default polling interval in milliseconds, taken from the app's interval constants.
            this.interval = C.Intervals.WinBlockManager;
        }        
        /// <summary>
        /// Start watching process
        /// </summary>
        public void Start()
        {
            // Does nothing unless Enabled was set beforehand; each call starts a new thread.
            if (!this.Enabled) return;
            thread = new Thread(new ThreadStart(this.ThreadMethod));
            thread.Start();
        }
        /// <summary>
        /// Stop watching process
        /// </summary>
        public void Stop()
        {            
            // The starter thread has usually ended already, so the watcher it made is stopped too.
            if (this.thread != null) this.thread.Abort();            
            if (this.watcher != null) this.watcher.Stop();
        }
        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// А тут выполняется всё то, что необходимо
        /// </summary>
        public void ThreadMethod()
        {
            // Creates the timer-driven watcher; the thread ends right after, while the timer keeps
            // running on pool threads until Stop.
            this.watcher = new __T_WBthread(this.Windows, this.Interval);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.thread != null) this.thread.Abort();
                    if (this.watcher != null) this.watcher.Stop();
                }
                this.thread = null;
                this.disposed = true;
            }
        }
    }    
}
