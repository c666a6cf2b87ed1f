using System;
using System.Timers;
using System.Threading;

namespace LorroTra
{
    public class MailSender : IDisposable
    {
        bool disposed = false;

        Thread thSender;
        MailSenderThread mailSenderThread;

        /// <summary>
        /// Implement IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }




        public void Start()
        {
            thSender = new Thread(new ThreadStart(ThreadMethod));
            thSender.Start();
        }



        public void Stop()
        {
            if (thSender != null)
                thSender.Abort();
            if (mailSenderThread != null)
                mailSenderThread.Stop();
        }



        /// <summary>
        /// Only builds MailSenderThread. Its timer raises ticks on thread-pool threads until Stop,
        /// so this thread returns at once.
        /// </summary>
        public void ThreadMethod()
        {
            mailSenderThread = new MailSenderThread();
        }




        /// <summary>
        /// The disposed flag makes repeat calls do nothing. The thread is aborted and the sending
        /// stopped only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (thSender != null)
                        thSender.Abort();
                    if (mailSenderThread != null)
                        mailSenderThread.Stop();
                }

                this.thSender = null;
                this.disposed = true;
            }
        }
    }
}
