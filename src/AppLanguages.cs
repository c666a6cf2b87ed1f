/*
 * Keeps the languages the application offers and the chosen one, serialized with Json.NET so Lang
 * values are written as their names. After deserialization an empty list gets English, and
 * GetNextLang and GetPrevLang cycle through the list in stored order, wrapping at both ends.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace LorroTra
{
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class AppLanguages
    {
        static AppLanguages()
        {
            // Runs once before first use; LicenseManager.Validate throws if the license is
            // refused.
            LicenseManager.Validate(typeof(AppLanguages));
        }

        private List<Lang> _languages;
        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public List<Lang> Languages { get { if (_languages == null) _languages = new List<Lang>(); return _languages; } set { _languages = value; } }

        private Lang _appLang = Lang.en;
        [JsonConverter(typeof(StringEnumConverter))]
        public Lang AppLang { get { return _appLang; } set { _appLang = value; } }

        private List<AppLang> _appLangs;
        [JsonIgnore]
        public List<AppLang> AppLangList
        {
            get
            {
                if (_appLangs == null) _appLangs = new List<AppLang>();
                // The same list is cleared and rebuilt on each read, so a result a caller already
                // holds is overwritten.
                _appLangs.Clear();
                foreach (Lang lang in this.Languages)
                    _appLangs.Add(new AppLang() { Lang = lang });
                return _appLangs;
            }
        }

        public bool CanShowLanguageButton { get { return Languages.Count > 1; } }

        public bool ContainsLanguage(Lang lang)
        {
            // Lang.none is never reported as present, even if stored.
            if (lang == Lang.none) return false;
            else return Languages.Contains(lang);
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // An empty or absent list in the data becomes [en].
            if (Languages.Count == 0)
                Languages.Add(Lang.en);
        }

        public Lang GetNextLang(Lang currentLang)
        {
            int index = Languages.IndexOf(currentLang);
            // A language not in the list comes back unchanged; with [en, de, fr], en gives de and
            // fr wraps to en.
            if (index == -1) return currentLang;
            else
            {
                index++;
                if (index >= Languages.Count) index = 0;
                return Languages[index];
            }
        }

        public Lang GetPrevLang(Lang currentLang)
        {
            int index = Languages.IndexOf(currentLang);
            if (index == -1) return currentLang;
            else
            {
                index--;
                // Mirror of GetNextLang: with [en, de, fr], en wraps back to fr.
                if (index < 0) index = Languages.Count - 1;
                return Languages[index];
            }
        }
    }
}
