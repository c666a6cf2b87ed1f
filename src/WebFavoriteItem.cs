/*
 * Models one web favorite (enabled flag, localized title, URL and image file name) for binding and
 * JSON storage. Every settable property raises PropertyChanged. The URL and title dictionary are
 * created on first read, so readers never get null from those two getters. Url and Title are
 * derived, read-only views kept out of JSON. GetUserFiles reports the image file when the app
 * classes its path as a user file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace LorroTra
{
    public class WebFavoriteItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private bool enabled;
        private TextDictionary tD;
        private WebUrl url;
        private string imageFilePath;

        public WebFavoriteItem()
        {
            enabled = false;
            tD = null;
            url = null;
            imageFilePath = null;
        }

        /// <summary>
        /// Copying goes through the property setters, building new WebUrl and TextDictionary
        /// objects from the source's. A null source yields the same empty state as the default
        /// constructor.
        /// </summary>
        public WebFavoriteItem(WebFavoriteItem wfi)
        {
            enabled = false;
            tD = null;
            url = null;
            imageFilePath = null;
            if ((wfi != null))
            {
                this.Enabled = wfi.Enabled;
                this.WebUrl = new WebUrl(wfi.WebUrl);
                this.TitleDictionary = new TextDictionary(wfi.TitleDictionary);
                this.ImageFileName = wfi.ImageFileName;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }

        public TextDictionary TitleDictionary
        {
            get
            {
                // A null stored through the setter is replaced by a new dictionary on the next
                // read.
                if (tD == null) tD = new TextDictionary();
                return this.tD;
            }
            set
            {
                this.tD = value;
                this.OnPropertyChanged("TitleDictionary");
            }
        }

        public WebUrl WebUrl
        {
            get
            {
                if (url == null) url = new WebUrl();
                return this.url;
            }
            set
            {
                this.url = value;
                this.OnPropertyChanged("WebUrl");
            }
        }

        /// <summary>
        /// Ignored by Json.NET because it only mirrors WebUrl.Url, which is already serialized
        /// through WebUrl.
        /// </summary>
        [JsonIgnore]
        public String Url
        {
            get
            {
                return this.WebUrl.Url;
            }
        }

        [JsonIgnore]
        public String Title
        {
            get
            {
                // When the title text is empty, a default title from the configuration texts is
                // returned instead.
                if ((LorroTra.X.String.IsEmpty(this.TitleDictionary.Value))) return App.ConfigText("#LorroTra.WebFavoriteItem.Title.Default");
                else return this.TitleDictionary.Value;
            }
        }

        public String ImageFileName
        {
            get
            {
                return this.imageFilePath;
            }
            set
            {
                this.imageFilePath = value;
                this.OnPropertyChanged("ImageFileName");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns either an empty list or a single absolute path. A favorite with no user-located
        /// image contributes no files.
        /// </summary>
        public List<String> GetUserFiles()
        {
            List<String> fs = new List<String>();
            if (App.IsUserFilePath(this.ImageFileName))
                fs.Add(App.GetAbsoluteFilePath(this.ImageFileName));
            return fs;
        }
    }
}
