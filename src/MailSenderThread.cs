/*
 * Every five seconds, checks whether there is an Internet connection. If there is, it tries to
 * send each file in App.Folders.Mails with Mail.SendEml. Each file that is sent is deleted, and
 * files that fail stay for the next pass. The timer starts in the constructor and is disposed by
 * Stop.
 */
using LorroTra.X;
using System;
using System.IO;
using System.Timers;

namespace LorroTra
{
    class MailSenderThread
    {
        System.Timers.Timer m_timer;
        public MailSenderThread()
        {
            m_timer = new System.Timers.Timer();
            // The interval is in milliseconds, so this is five seconds.
            m_timer.Interval = 5000;
            m_timer.Elapsed += new ElapsedEventHandler(OnCheckFolders_Tick);
            m_timer.Start();
        }

        /// <summary>
        /// Ends the sending for good: a pass under way can no longer restart the disposed timer.
        /// </summary>
        public void Stop()
        {
            m_timer.Dispose();
        }

        private void OnCheckFolders_Tick(object sender, ElapsedEventArgs e)
        {
            // Pausing the timer during the pass stops ticks from overlapping while slow sends run.
            // The restart in finally means the next pass begins five seconds after this one ends,
            // not on a fixed schedule.
            m_timer.Stop();
            try
            {
            if (LorroTra.X.Internet.IsInternetConnection == true)
            {
                if (Directory.Exists(App.Folders.Mails))
                {
                    string[] arrFiles = Directory.GetFiles(App.Folders.Mails);
                    string path;
                    foreach (string pathName in arrFiles)
                    {
                        path = pathName;
                        try
                        {
                            // A false result keeps the file, so it is retried on a later pass.
                            if (LorroTra.X.Mail.SendEml(path))
                            {
                                File.Delete(path);
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing file is reported and the loop moves on to the rest.
                            App.ReportException(ex);
                        }
                    }
                }
            }
            }
            finally
            {
                m_timer.Start();
            }
        }
    }
}
