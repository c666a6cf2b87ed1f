/*
 * Watches CPU temperature through OpenHardwareMonitor on a Windows Forms timer and raises
 * OverCPUTemperatureEvent after more than two consecutive readings above MaxCPUTemperature.
 * Callers set CPUEnabled, and optionally Interval and MaxCPUTemperature, then call Start, which
 * opens a Computer and starts the timer. Each tick stops the timer, reads the CPU temperature
 * sensors and updates a shared failure counter. It restarts the timer only while running is true
 * and the timer still exists. Stop clears running and closes the Computer, and Dispose disposes
 * the timer and sets it to null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using OpenHardwareMonitor.Hardware;
using System.ComponentModel;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class TemperatureManager : IDisposable
    {
        #region "Fields"

        private System.Windows.Forms.Timer Timer;
        private bool disposed;
        private bool running;
        private Computer computer;
        /// <summary>
        /// Counts consecutive over-limit readings and is reset to 0 by a reading at or under the
        /// limit and after the event fires.
        /// </summary>
        private int failedTimesCPU;
        private OverTemperatureDelegate _CPUOverTemperatureHandler;
        private bool _CPUEnabled;
        private int _Interval;
        private int _MaxCPUTemperature;

        #endregion "Fields"

        #region "Events"

        /// <summary>
        /// The new combined delegate is stored only if the field still holds the delegate it was
        /// built from; otherwise the loop retries with the newer one, so concurrent adds and
        /// removes are not lost.
        /// </summary>
        public event OverTemperatureDelegate OverCPUTemperatureEvent
        {
            add
            {
                OverTemperatureDelegate handler = this._CPUOverTemperatureHandler;
                OverTemperatureDelegate handler2;
                do
                {
                    handler2 = handler;
                    OverTemperatureDelegate handler3 = (OverTemperatureDelegate)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<OverTemperatureDelegate>(ref this._CPUOverTemperatureHandler, handler3, handler2);
                }
                while (!object.ReferenceEquals(handler, handler2));
            }
            remove
            {
                OverTemperatureDelegate handler = this._CPUOverTemperatureHandler;
                OverTemperatureDelegate handler2;
                do
                {
                    handler2 = handler;
                    OverTemperatureDelegate handler3 = (OverTemperatureDelegate)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<OverTemperatureDelegate>(ref this._CPUOverTemperatureHandler, handler3, handler2);
                }
                while (!object.ReferenceEquals(handler, handler2));
            }
        }

        #endregion "Events"

        #region "Properties"

        public bool CPUEnabled
        {
            get { return _CPUEnabled; }
            set { _CPUEnabled = value; }
        }

        public int Interval
        {
            get { return _Interval; }
            set { _Interval = value; }
        }

        public int MaxCPUTemperature
        {
            get { return _MaxCPUTemperature; }
            set { _MaxCPUTemperature = value; }
        }

        #endregion "Properties"

        #region "Methods"

        public TemperatureManager()
        {
            Timer = null;
            disposed = false;
            computer = null;
            this.failedTimesCPU = 0;
            _CPUOverTemperatureHandler = null;
            _CPUEnabled = false;
            // Defaults come from C.Intervals.TemperatureManager and C.WatchDog.MaxCPUTemperature,
            // and CPUEnabled starts false, so Start does nothing until it is set.
            Interval = C.Intervals.TemperatureManager;
            MaxCPUTemperature = C.WatchDog.MaxCPUTemperature;
            Timer = new System.Windows.Forms.Timer();
            Timer.Tick += new EventHandler(TimerEventProccessor);
        }

        static TemperatureManager()
        {
            LicenseManager.Validate(typeof(TemperatureManager));
        }

        /// <summary>
        /// Starts the measurement of the temperatures
        /// </summary>
        public void Start()
        {
            // With CPUEnabled false no Computer is opened and no timer runs.
            if (!this.CPUEnabled)
                return;

            computer = new Computer();
            computer.Open();

            if (this.CPUEnabled)
                computer.CPUEnabled = true;

            // Interval reaches the timer only here, so a later change takes effect at the next
            // Start; a Windows Forms Timer rejects an interval of zero or less.
            Timer.Interval = Interval;
            running = true;
            Timer.Start();
        }

        /// <summary>
        /// Stops measuring the temperature
        /// </summary>
        public void Stop()
        {
            // Clearing running first keeps a tick in progress from restarting the timer.
            running = false;
            if (Timer != null)
                Timer.Stop();

            if (computer != null)
                computer.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated calls into no-ops.
            if (!this.disposed)
            {
                if (disposing)
                {
                    Timer.Dispose();
                }

                Timer = null;

                disposed = true;
            }
        }

        #endregion "Methods"

        #region "Event Handlers"

        private void TimerEventProccessor(Object myObject, EventArgs myEventArgs)
        {
            // Stopping the timer while sensors are read keeps ticks from piling up when an update
            // takes longer than Interval.
            Timer.Stop();

            if (computer != null)
            {
                foreach (IHardware hardware in computer.Hardware)
                {
                    // Find CPU
                    if (hardware.HardwareType == HardwareType.CPU && this.CPUEnabled)
                    {
                        // Refreshes the sensor values before they are read.
                        hardware.Update();

                        bool tempOver = false;
                        int temperature = 0;

                        foreach (ISensor sensor in hardware.Sensors)
                        {
                            if (sensor.SensorType == SensorType.Temperature)
                            {
                                // Only the first temperature sensor above the limit counts, and
                                // sensors without a value are skipped; the float is truncated, so
                                // 90.7 is reported as 90.
                                if (sensor.Value.HasValue && (float)sensor.Value > MaxCPUTemperature)
                                {
                                    temperature = (int)sensor.Value;
                                    tempOver = true;
                                    break;
                                }
                            }
                        }

                        if (tempOver)
                        {
                            this.failedTimesCPU++;
                            // Fires on the third consecutive over-limit tick: with a limit of 80,
                            // readings 85, 86 and 90 raise it with 90, while 85, 70, 86 never do.
                            // The counter is shared by all CPU entries in computer.Hardware.
                            if (this.failedTimesCPU > 2)
                            {
                                if (_CPUOverTemperatureHandler != null)
                                    _CPUOverTemperatureHandler(this, temperature);

                                this.failedTimesCPU = 0;
                                temperature = 0;

                                // A handler may have called Stop or Dispose, and then the
                                // remaining hardware is not scanned.
                                if (!running || Timer == null)
                                    break;
                            }
                        }
                        else
                        {
                            this.failedTimesCPU = 0;
                            temperature = 0;
                        }
                    }
                }
            }

            // Restarts only while neither stopped nor disposed.
            if (running && Timer != null)
                Timer.Start();
        }

        #endregion "Event Handlers"
    }
}
