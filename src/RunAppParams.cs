/*
 * Starts an external program described by the FileName, Arguments, WorkingDirectory and window
 * settings, and keeps at most one live process per instance in mProcess. Execute creates and
 * starts the process, optionally records the instance in the static OpenApps list, and hooks
 * OnExit so the field is cleared when the program ends. Kill unhooks, terminates and disposes that
 * process, and KillApps sweeps the shared list, ending either every entry or only those with
 * CloseAfterAutoBack set.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LorroTra
{
    public class RunAppParams
    {
        /// <summary>
        /// Non-null only while a started process is tracked. Execute refuses a second launch while
        /// it is set, and Kill, OnExit and the failure paths reset it to null.
        /// </summary>
        private System.Diagnostics.Process mProcess;

        /// <summary>
        /// Shared by all instances. It is created on first read of OpenApps, so assigning null
        /// simply yields a fresh empty list on the next read.
        /// </summary>
        private static List<RunAppParams> mOpenApps = null;
        public static List<RunAppParams> OpenApps
        {
            get
            {
                if (mOpenApps == null) mOpenApps = new List<RunAppParams>();
                return mOpenApps;
            }

            set
            {
                mOpenApps = value;
            }
        }

        private TextDictionary mFileName = null;
        public TextDictionary FileName
        {
            get
            {
                // Created on demand, so the getter never returns null, even after null has been
                // assigned.
                if (mFileName == null) mFileName = new TextDictionary();
                return mFileName;
            }

            set
            {
                mFileName = value;
            }
        }

        private TextDictionary mArguments = null;
        public TextDictionary Arguments
        {
            get
            {
                if (mArguments == null) mArguments = new TextDictionary();
                return mArguments;
            }

            set
            {
                mArguments = value;
            }
        }

        private System.Diagnostics.ProcessWindowStyle mWindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
        public System.Diagnostics.ProcessWindowStyle WindowStyle
        {
            get
            {
                return mWindowStyle;
            }

            set
            {
                mWindowStyle = value;
            }
        }

        private TextDictionary mWorkingDirectory = null;
        public TextDictionary WorkingDirectory
        {
            get
            {
                if (mWorkingDirectory == null) mWorkingDirectory = new TextDictionary();
                return mWorkingDirectory;
            }

            set
            {
                mWorkingDirectory = value;
            }
        }

        private bool mUseShellExecute = false;
        public bool UseShellExecute
        {
            get
            {
                return mUseShellExecute;
            }

            set
            {
                mUseShellExecute = value;
            }
        }


        /// <summary>
        /// With the default of true, KillApps(false) still ends this program; set it to false to
        /// keep the program running unless KillApps(true) is called.
        /// </summary>
        private bool mCloseAfterAutoBack = true;
        public bool CloseAfterAutoBack
        {
            get
            {
                return mCloseAfterAutoBack;
            }

            set
            {
                mCloseAfterAutoBack = value;
            }
        }

        
        public bool Execute(bool addToOpenApps)
        {
            if (mProcess != null)
            {
                // If a process is already running, its main window is brought to the front instead
                // of launching a second copy, and false tells the caller that nothing new was
                // started.
                Win32Api.SetForegroundWindow(mProcess.MainWindowHandle);
                return false;
            }

            if (X.String.IsEmpty(FileName.Value)) return false;

            try
            {
                mProcess = new System.Diagnostics.Process();
                // Without this the Exited event is never raised, so OnExit would not clear
                // mProcess when the program closes.
                mProcess.EnableRaisingEvents = true;
                mProcess.StartInfo.FileName = App.GetAbsoluteFilePath(FileName.Value);
                mProcess.StartInfo.Arguments = Arguments.Value;
                mProcess.StartInfo.WindowStyle = WindowStyle;
                mProcess.StartInfo.WorkingDirectory = App.GetAbsoluteFilePath(WorkingDirectory.Value);
                mProcess.StartInfo.UseShellExecute = UseShellExecute;

                bool started = mProcess.Start();

                if (started && addToOpenApps) OpenApps.Add(this);
                // The handler is attached only after a successful start; a false result disposes
                // the unused Process so a later Execute can try again.
                if (started) mProcess.Exited += new System.EventHandler(OnExit);
                else
                {
                    mProcess.Dispose();
                    mProcess = null;
                }

                return started;
            }
            catch (Exception e)
            {
                App.ReportException(e);
                // Either the constructor or Start may have thrown, so mProcess may still be null
                // here; clearing it lets a later Execute retry.
                mProcess?.Dispose();
                mProcess = null;
            }
            return false;
        }
        
        public void Kill(bool removeFromOpenApps)
        {
            if (mProcess == null) return;

            try
            {
                var FileName = mFileName.Value;
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in Execute before the process is killed.
                mProcess.Exited -= new System.EventHandler(OnExit);
                mProcess.Kill();
                if (removeFromOpenApps) OpenApps.Remove(this);
                mProcess.Dispose();
                mProcess = null;
            }
            catch (Exception e)
            {
                App.ReportException(e);
            }
        }
        
        public static void KillApps(bool alwaysKill)
        {
            int count = OpenApps.Count;
            // Walks backwards because Kill(true) removes entries from OpenApps. With three entries
            // it visits indices 2, 1 and 0, so removing one never shifts an item that has not yet
            // been visited.
            for (int i = count - 1; i >= 0; i--)
            {
                if (alwaysKill || OpenApps[i].CloseAfterAutoBack) OpenApps[i].Kill(true);
            }
        }

        private void OnExit(object sender, EventArgs e)
        {
            // Runs when the program ends by itself. The instance stays in OpenApps, and a later
            // Kill on it returns at once because mProcess is null.
            mProcess = null;
        }

    }
}
