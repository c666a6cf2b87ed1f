/*
 * Keeps the system master volume at a value chosen by the hour of day, taken from a 24-entry
 * table. Start copies Vol_0 to Vol_23 into Volumes, applies the current hour's value at once, then
 * starts a timer whose ticks apply it again. While the application or the main window's sound
 * player is playing audio, a check does nothing. Stop halts the timer, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.ComponentModel;
using Newtonsoft.Json;

namespace LorroTra
{
    /// <summary>
    /// 系统音量自动化管理
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AudioVolumeManager : IDisposable
    {
        #region 声明

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread that owns the message loop.
        /// </summary>
        private System.Windows.Forms.Timer timer;

        private bool disposed = false;

        /// <summary>
        /// Backing list for Volumes, indexed by hour from 0 to 23, created lazily by the getter.
        /// </summary>
        private List<int> volumes = null;

        #endregion

        #region 属性

        /// <summary>
        ///  启动或禁用 Timer 中的定时触发窗口刷新
        /// </summary>
        public bool Enabled { get; set; } = false;

        /// <summary>
        /// 获取或设置时间间隔 ( 毫秒 )
        /// </summary>
        public int Interval { get; set; } = C.Intervals.AudioVolumeManager;

        /// <summary>
        /// Left out of JSON, so the hourly values persist only through Vol_0 to Vol_23, and Start
        /// rebuilds the list from them.
        /// </summary>
        [JsonIgnore]
        public List<int> Volumes
        {
            get
            {
                if (volumes == null)
                {
                    volumes = new List<int>();
                    // The default is 24 entries of 50, so a lookup for any hour succeeds even
                    // before Start runs.
                    for (int i = 0; i < 24; i++) volumes.Add(50);
                }
                return volumes;
            }
            set
            {
                // Any list is accepted, even a short one, because CheckVolumeSetting only reads
                // the entry when Count is greater than the hour.
                volumes = value;
            }
        }


        /// <summary>
        /// Vol_N is the volume for hour N, so Vol_13 applies from 13:00 to 13:59 once Start has
        /// copied it.
        /// </summary>
        public int Vol_0 { get; set; } = 50;
        public int Vol_1 { get; set; } = 50;
        public int Vol_2 { get; set; } = 50;
        public int Vol_3 { get; set; } = 50;
        public int Vol_4 { get; set; } = 50;
        public int Vol_5 { get; set; } = 50;
        public int Vol_6 { get; set; } = 50;
        public int Vol_7 { get; set; } = 50;
        public int Vol_8 { get; set; } = 50;
        public int Vol_9 { get; set; } = 50;
        public int Vol_10 { get; set; } = 50;
        public int Vol_11 { get; set; } = 50;
        public int Vol_12 { get; set; } = 50;
        public int Vol_13 { get; set; } = 50;
        public int Vol_14 { get; set; } = 50;
        public int Vol_15 { get; set; } = 50;
        public int Vol_16 { get; set; } = 50;
        public int Vol_17 { get; set; } = 50;
        public int Vol_18 { get; set; } = 50;
        public int Vol_19 { get; set; } = 50;
        public int Vol_20 { get; set; } = 50;
        public int Vol_21 { get; set; } = 50;
        public int Vol_22 { get; set; } = 50;
        public int Vol_23 { get; set; } = 50;
        #endregion

        #region 构造函数

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static AudioVolumeManager()
        {
            // Runs the license check once, before the type is first used.
            LicenseManager.Validate(typeof(AudioVolumeManager));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public AudioVolumeManager()
        {
            timer = new System.Windows.Forms.Timer();
            // The handler is attached only here, so repeated Start calls never add a second
            // subscription.
            timer.Tick += Timer_Tick;
        }

        #endregion

        #region 方法 

        /// <summary>
        /// 启动计时
        /// </summary>
        public void Start()
        {
            // When disabled, the volume table is left as it is and the timer is never started.
            if (!Enabled) return;
            // Clearing first keeps exactly 24 entries; otherwise new values would be appended
            // after the old ones, and Volumes[hour] would keep reading the old ones.
            Volumes.Clear();
            Volumes.Add(Vol_0);
            Volumes.Add(Vol_1);
            Volumes.Add(Vol_2);
            Volumes.Add(Vol_3);
            Volumes.Add(Vol_4);
            Volumes.Add(Vol_5);
            Volumes.Add(Vol_6);
            Volumes.Add(Vol_7);
            Volumes.Add(Vol_8);
            Volumes.Add(Vol_9);
            Volumes.Add(Vol_10);
            Volumes.Add(Vol_11);
            Volumes.Add(Vol_12);
            Volumes.Add(Vol_13);
            Volumes.Add(Vol_14);
            Volumes.Add(Vol_15);
            Volumes.Add(Vol_16);
            Volumes.Add(Vol_17);
            Volumes.Add(Vol_18);
            Volumes.Add(Vol_19);
            Volumes.Add(Vol_20);
            Volumes.Add(Vol_21);
            Volumes.Add(Vol_22);
            Volumes.Add(Vol_23);
            // Applies the current hour at once instead of waiting a full Interval.
            CheckVolumeSetting();
            // Interval is read here only, so a later change takes effect on the next Start.
            timer.Interval = Interval;
            timer.Start();
        }

        /// <summary>
        /// 停止计时
        /// </summary>
        public void Stop()
        {
            if(timer != null) timer.Stop();
        }

      
        #endregion


        #region IDisposable 成员

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region 私有方法
        private void CheckVolumeSetting()
        {
            if (Module.IsAudioPlaying) return;
            if (App.MainWindow is AppWindow)
            {
                if ((App.MainWindow as AppWindow).WndSoundPlayer != null && (App.MainWindow as AppWindow).WndSoundPlayer.IsPlaying) return;
            }            
            DateTime now = DateTime.Now;
            // At 14:20 with only 10 entries, Count is not greater than 14, so nothing is changed.
            if (Volumes.Count > now.Hour)
            {
                int vol = AudioVolume.GetMasterVolume();
                // The volume is written only when it differs; at 08:30 with Vol_8 = 30 and a
                // current volume of 50, it is set to 30.
                if (vol != Volumes[now.Hour])
                {
                    AudioVolume.SetMasterVolume(Volumes[now.Hour]);
                }
            }
        }
        /// <summary>
        /// 释放非托管资源
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    timer.Dispose();
                }
                timer = null;
                // The flag turns any later Dispose call into a no-op.
                this.disposed = true;
            }
        }
        #endregion

        #region 事件回调

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping and then restarting after the check restarts the countdown, so the next
            // check comes a full Interval after this one.
            timer.Stop();
            CheckVolumeSetting();
            timer.Start();
        }

        #endregion
    }
}
