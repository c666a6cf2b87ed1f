using System.ComponentModel;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class TextDictionaryItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonConverter(typeof(StringEnumConverter))]
        public Lang Language
        {
            get { return language; }
            set
            {
                language = value;
                OnPropertyChanged("Language");
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        static TextDictionaryItem()
        {
            LicenseManager.Validate(typeof(TextDictionaryItem));
        }

        /// <summary>
        /// Json.NET uses this constructor and then fills Language and Text through their setters.
        /// </summary>
        [JsonConstructor]
        public TextDictionaryItem()
        {
            language = Lang.none;
            text = null;
        }

        /// <summary>
        /// Fields get defaults first, then go through the setters so PropertyChanged fires the same
        /// way as later edits.
        /// </summary>
        public TextDictionaryItem(Lang language, string text)
        {
            this.language = Lang.none;
            this.text = null;

            Language = language;
            Text = text;
        }

        /// <summary>
        /// A null source leaves the copy at Lang.none with null text.
        /// </summary>
        public TextDictionaryItem(TextDictionaryItem item)
        {
            language = Lang.none;
            text = null;

            // Copies the text reference; strings are immutable, so the two items stay independent.
            if (item != null)
            {
                Language = item.Language;
                Text = item.Text;            
            }          
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public static readonly DependencyProperty LanguageProperty;
        public static readonly DependencyProperty TextProperty;

        private Lang language;
        private string text;
    }
}
