using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// One window the kiosk closes (WinBlockingManager): matched by title and/or class name, each a
    /// regular expression; an empty one matches any window.
    /// </summary>
    public class WinBlockingItem : INotifyPropertyChanged
    {
        private bool enabled;
        private string title;
        private string className;

        public WinBlockingItem()
        {
            enabled = true;
            title = "";
            className = "";
        }

        /// <summary>
        /// Copies each setting.
        /// </summary>
        public WinBlockingItem(WinBlockingItem item) : this()
        {
            if (item != null)
            {
                enabled = item.Enabled;
                title = item.Title;
                className = item.Class;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnPropertyChanged("Enabled"); }
        }

        /// <summary>
        /// The window title pattern.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged("Title"); }
        }

        /// <summary>
        /// The window class name pattern.
        /// </summary>
        public string Class
        {
            get { return className; }
            set { className = value; OnPropertyChanged("Class"); }
        }
    }
}
