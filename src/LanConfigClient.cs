using System;
using System.Threading;

namespace LorroTra
{
   /// <summary>
   /// <para>This component adds client-side support for the LorroTra LanConfig utility. You can use it to add 
   /// LAN-based configuration capabilities to LorroTra Kiosk or PlayMedia.</para>
   /// <para>LAN-based configuration is a way to upload settings to a remote Kiosk or PlayMedia via the 
   /// network. To get this feature working, you have to set up a client to watch a folder for configuration 
   /// files uploaded by the LanConfig utility.</para> 
   /// <para>LanConfigClient automatically watches a folder for those configuration files and executes the 
   /// config request defined within the files. LanConfigClient checks the folder every second for configuration
   /// files. As soon as it finds a configuration file, it reads and executes the config request defined within and
   /// then deletes the file, making the current application restart or perform some other action based on the 
   /// configuration request received.</para>
   /// <para>The client uses a command-and-control approach to execute LAN configuration requests. The client 
   /// understands the basic commands it is expected to execute. For example, the screen capture command instructs 
   /// a kiosk to take a screenshot and send it to the server.</para> 
   /// <para>All that being said, to add this feature to your Kiosk app, you should take the following three steps:</para>
   /// <list type="bullet">
   /// <item>
   /// <description>Create an instance of LanConfigClient.</description>
   /// </item>
   /// <item>
   /// <description>Call its Start method to start watching a folder for configuration files.</description>
   /// </item>
   /// <item>
   /// <description>Call its Stop method to stop watching the folder.</description>
   /// </item>
   /// </list>
   /// <para>Call the Start method somewhere at the end of the event Application.Start in App.xaml.cs. 
   /// Create a single LanConfigClient object in your app global
   /// object and work with this object throughout the app life. This will help reduce the CPU load, as there 
   /// will be a single object watching the folder.</para>
   /// <para>The Stop method is the counterpart to Start. Never forget to invoke it when the app exits.</para>   
   /// </summary>
   public class LanConfigClient : IDisposable 
   {
      #region Private fields

      private bool _disposed;
      private System.Threading.Thread _thread;
      private LanConfigWatcher _watcher;

      #endregion

      #region Public methods

      /// <summary>
      /// <para>Represents a part of IDisposable implementation.</para>
      /// <para>Use it to stop the watching thread and free the class resources.</para>
      /// </summary>
      public void Dispose()
      {
         Dispose(true); 
         GC.SuppressFinalize(this);  
      }  
      
      /// <summary>
      /// <para>Starts the mechanism that watches the folder for updates.</para>
      /// </summary>
      public void Start()
      {
         _thread = new Thread(ThreadMethod);
         _thread.Start();         
      }

      /// <summary>
      /// <para>Stops the mechanism that watches the folder for updates.</para>
      /// </summary>
      public void Stop()
      {
         if (_thread != null) _thread.Abort();
         if (_watcher != null) _watcher.Stop();
      }

      /// <summary>
      /// <para>Creates the watcher that checks the folder for configuration files.</para>
      /// </summary>
      public void ThreadMethod()
      {
         _watcher = new LanConfigWatcher();
      }

      #endregion

      #region IDisposable implementation

      /// <summary>
      /// <para>Handles the cleanup of resources.</para>
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
         if (!_disposed)
         {
            if (disposing)
            {
               //
               // Free other state (managed objects) here
               //
               if (_thread != null) _thread.Abort();
               if (_watcher != null) _watcher.Stop();
            }
            
            _thread = null;
            _disposed = true;
         }
      }

      #endregion
   }
}
