/*
 * Starts a web configuration message server on a separate thread and shuts it down on Stop or
 * Dispose. The thread's only work is to construct a MessageServer and store it in handler.
 * Stopping aborts that thread and then stops the server, if one exists yet.
 */
using System;
using System.Threading;

using System.Net.Sockets;

using System.Management;

namespace LorroTra
{
    public class WEBConfigClient : IDisposable
    {
        public WEBConfigClient()
        {
            disposed = false;
            View_Controller = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Start()
        {
            // Calling Start again replaces the stored thread reference, so Stop and Dispose then
            // reach only the newest thread.
            View_Controller = new Thread(ThreadMethod);
            View_Controller.Start();

        }

        public void Stop()
        {
            if (View_Controller != null) View_Controller.Abort();
            // handler is null if Stop runs before the thread has constructed the server, and then
            // only the thread is aborted.
            if (handler != null) handler.Stop();
        }

        public void ThreadMethod()
        {
            // handler is assigned on the worker thread and read by Stop and Dispose on the
            // caller's thread.
            handler = new MessageServer();
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops. The thread is aborted and the server
        /// stopped only when disposing, but the thread reference is cleared either way.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (View_Controller != null) View_Controller.Abort();
                    if (handler != null) handler.Stop();
                }
                View_Controller = null;
                disposed = true;
            }
        }

        private bool disposed;
        private Thread View_Controller;
        private MessageServer handler;

    }
}
