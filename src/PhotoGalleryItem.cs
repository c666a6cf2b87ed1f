/*
 * Holds the title, file path and thumbnail of one gallery photo. Setting Title or FilePath raises
 * PropertyChanged so that bound views update.
 */
using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace LorroTra
{
    /// <summary>
    /// Item correspondant à une photo d'un PhotoGalleryDocument
    /// </summary>
    public class PhotoGalleryItem : INotifyPropertyChanged
    {
        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Private Fields
        string title;
        string filePath;
        BitmapImage thumb=null;
        #endregion
        #region Public Properties
        /// <summary>
        /// Titre de l'image
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                // Raised on every set, even when the new title equals the old one.
                OnPropertyChanged("Title");
            }
        }
        /// <summary>
        /// Chemin d'accès du fichier
        /// </summary>
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
                OnPropertyChanged("FilePath");
            }
        }
        /// <summary>
        /// Image miniature associé à l'image
        /// </summary>
        public BitmapImage Thumb
        {
            get
            {
                return thumb;
            }
            set
            {
                // No change notification is raised here, so a bound view does not pick up a
                // replaced thumbnail on its own.
                thumb = value;
            }
        }
        #endregion
        #region Protected Methods
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
