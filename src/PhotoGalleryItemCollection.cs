/*
 * Keeps a list of gallery items built from the image files in one folder. Any item's
 * PropertyChanged is relayed as one collection-level event that carries the changed item. Items
 * added by any route are subscribed in InsertItem and unsubscribed in RemoveItem.
 */
using System.Collections.ObjectModel;
using System.IO;

namespace LorroTra
{
    ///超级图库Item集合
    public delegate void PhotoGalleryItemCollectionChangedDelegate(PhotoGalleryItemCollection collection, PhotoGalleryItem item);

    [System.ComponentModel.LicenseProvider(typeof(Protection.LicenseProvider))]
    public class PhotoGalleryItemCollection : ObservableCollection<PhotoGalleryItem>
    {
        public event PhotoGalleryItemCollectionChangedDelegate PhotoGalleryItemCollectionChangedEvent;

        static PhotoGalleryItemCollection()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(PhotoGalleryItemCollection));
        }

        /// <summary>
        /// Rebuilds the list from scratch. It empties the list first, so a missing or empty folder
        /// leaves an empty collection instead of the previous items.
        /// </summary>
        public void CreateFromFolder(string folder, int width, int height)
        {
            this.Clear();
            
            //是否为空或者空
            if (X.String.IsEmpty(folder) || !X.IO.DirectoryExists(folder))
            {
                return;
            }

            // Lists only the folder's top-level files. Files that fail the image check, or whose
            // thumbnail comes back null, are skipped. For photos\cat.png the Title becomes
            // cat.png.
            string[] files = Directory.GetFiles(App.GetAbsoluteFilePath(folder));
            foreach (var file in files)
            {
                //指定目录下的文件不是目录，且是图片的话，才进行构造
                if (!X.Imaging.IsImageFile_String(file))
                {
                    continue;
                }

                string fileName = Path.GetFileName(file);
                var image = X.Imaging.LoadThumbBitmapImageFromFile(file, width, height);
                if (image != null)
                {
                    this.Add(new PhotoGalleryItem
                    {
                        Title = fileName,
                        FilePath = file,
                        Thumb = image
                    });
                }
            }
        }

        protected override void InsertItem(int index, PhotoGalleryItem item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += OnItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Unsubscribes before the base removal, because afterwards this index holds a
            // different item or is out of range.
            this[index].PropertyChanged -= OnItemPropertyChanged;
            base.RemoveItem(index);
        }

        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PhotoGalleryItemCollectionChangedEvent != null)
            {
                // The sender is cast with as, so a sender of any other type arrives as null.
                PhotoGalleryItemCollectionChangedEvent(this, sender as PhotoGalleryItem);
            }
        }
    }
}
