using System.Collections.Generic;

namespace LorroTra
{
    /// <summary>
    /// One text in several languages: a list of language/text pairs, at most one per language.
    /// Saved with the settings as a list of TextDictionaryItem.
    /// </summary>
    public class TextDictionary : List<TextDictionaryItem>
    {
        public TextDictionary()
        {
        }

        /// <summary>
        /// Copies every item, so the copy can be edited without touching the source. A null source
        /// gives an empty dictionary.
        /// </summary>
        public TextDictionary(TextDictionary source)
        {
            if (source != null)
            {
                foreach (TextDictionaryItem item in source) base.Add(new TextDictionaryItem(item));
            }
        }

        /// <summary>
        /// The text for the application's current language, else the common text, else "".
        /// </summary>
        public string Value
        {
            get { return GetValue(App.AppLang, string.Empty); }
        }

        /// <summary>
        /// True when no language holds any text.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                foreach (TextDictionaryItem item in this)
                {
                    if (!string.IsNullOrEmpty(item.Text)) return false;
                }
                return true;
            }
        }

        public bool ContainsLanguage(Lang language)
        {
            return Find(language) != null;
        }

        /// <summary>
        /// The text stored for the language; if it has none (or an empty one), the common text;
        /// if that is empty too, defaultValue.
        /// </summary>
        public string GetValue(Lang language, string defaultValue)
        {
            TextDictionaryItem item = Find(language);
            if (item != null && !string.IsNullOrEmpty(item.Text)) return item.Text;

            item = Find(Lang.common);
            if (item != null && !string.IsNullOrEmpty(item.Text)) return item.Text;

            return defaultValue;
        }

        /// <summary>
        /// Sets the text of the language, replacing the one stored before.
        /// </summary>
        public void Add(Lang language, string text)
        {
            TextDictionaryItem item = Find(language);
            if (item != null)
                item.Text = text;
            else
                base.Add(new TextDictionaryItem(language, text));
        }

        /// <summary>
        /// Sets the language's text from the application dictionary (Dict) entry id; a language
        /// the entry has no text for is left as it is.
        /// </summary>
        public void AddTextFromAppDictionary(Lang language, string id)
        {
            string text = Dict.GetText(id, language.ToString(), language == Lang.common);
            if (text != null) Add(language, text);
        }

        /// <summary>
        /// Removes every language but the common text.
        /// </summary>
        public void ClearWithoutCommon()
        {
            RemoveAll(item => item.Language != Lang.common);
        }

        /// <summary>
        /// The texts that name files in the user area, as absolute paths.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> result = new List<string>();
            foreach (TextDictionaryItem item in this)
            {
                if (App.IsUserFilePath(item.Text)) result.Add(App.GetAbsoluteFilePath(item.Text));
            }
            return result;
        }

        /// <summary>
        /// The files directly inside the folders in the user area that the texts name, as absolute
        /// paths.
        /// </summary>
        public List<string> GetUserFilesFromDirs()
        {
            List<string> result = new List<string>();
            foreach (TextDictionaryItem item in this)
            {
                if (!App.IsUserFilePath(item.Text)) continue;
                string folder = App.GetAbsoluteFilePath(item.Text);
                if (X.IO.DirectoryExists(folder)) result.AddRange(System.IO.Directory.GetFiles(folder));
            }
            return result;
        }

        TextDictionaryItem Find(Lang language)
        {
            foreach (TextDictionaryItem item in this)
            {
                if (item.Language == language) return item;
            }
            return null;
        }
    }
}
