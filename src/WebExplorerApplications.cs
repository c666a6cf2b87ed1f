/*
 * Keeps an enabled flag and a collection of web explorer applications, raising PropertyChanged
 * whenever either is assigned. The collection is created on first read. GetUserFiles gathers every
 * application's user files into one list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// Class responsible to manage all web explorer applications.
    /// </summary>
    public class WebExplorerApplications : INotifyPropertyChanged
    {
        private bool enabled = false;
        /// <summary>
        /// Indicates if the applications are enabled.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // The notification fires on every assignment, even when the value is unchanged.
                enabled = value;
                BroadcastStatusChanged("Enabled");
            }
        }

        private WebExplorerApplicationsCollection applications = null;
        /// <summary>
        /// Collection of applications, saved at desk.
        /// </summary>
        public WebExplorerApplicationsCollection Applications
        {
            get
            {
                // Creating the collection here means the getter never returns null, even after
                // null was assigned, and it raises no notification.
                if (applications == null)
                    applications = new WebExplorerApplicationsCollection();
                return applications;
            }
            set
            {
                applications = value;
                BroadcastStatusChanged("Applications");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        void BroadcastStatusChanged(string name = "")
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged != null) 
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Gets all user files of Applications.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> files = new List<string>();
            // Files are appended in collection order and duplicates are kept; an empty collection
            // gives an empty list.
            foreach (WebExplorerApplication app in Applications)
                files.AddRange(app.GetUserFiles());
            return files;
        }
    }
}
