using System;
using System.Collections.Generic;
using LorroTra.X;
using System.Windows;
using System.ComponentModel;

namespace LorroTra
{
    /// <summary>
    /// Represents a module shortcut in the MBD ModuleList.
    /// </summary>
    [LicenseProvider(typeof(Protection.LicenseProvider))]
    public class ModuleListItem
    {
        #region Fields

        /// <summary>
        /// Null until first read; the TitleDictionary getter creates it lazily, so the field can be
        /// null while the property never is.
        /// </summary>
        private TextDictionary _titleDictionary;
        private TextDictionary _subTitleDictionary;
        private string _imageFileName;
        private ModuleListActionType _actionType;
        private ModuleDefinition _moduleDefinition;
        private RunAppParams _runAppParams;

        #endregion

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public ModuleListItem()
        {
            _titleDictionary = null;
            _subTitleDictionary = null;
            _imageFileName = null;
            // None until set, so a freshly created item has no action.
            _actionType = ModuleListActionType.None;
            _moduleDefinition = null;
            _runAppParams = null;
        }

        static ModuleListItem()
        {
            // Runs once per type before first use; if validation throws, the type cannot be used
            // at all.
            LicenseManager.Validate(typeof(ModuleListItem));
        }

        #region Properties

        /// <summary>
        /// Dictionary of section titles for all languages.
        /// </summary>
        [Browsable(false)]
        public TextDictionary TitleDictionary
        {
            get
            {
                // Lazy creation means reading the title never returns null, but it does not raise
                // PropertyChanged.
                if (_titleDictionary == null) _titleDictionary = new TextDictionary();
                return _titleDictionary;
            }
            set
            {
                _titleDictionary = value;
                FirePropertyChanged("TitleDictionary");
            }
        }

        /// <summary>
        /// Section title.
        /// </summary>
        [Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public string Title
        {
            get
            {
                // An empty title falls back to a configured placeholder text, so Title is never
                // empty when that text exists; use IsEmptyTitle to test for a real title.
                if (X.String.IsEmpty(TitleDictionary.Value)) return App.ConfigText("smlSettingsActionsEmpty"); else return TitleDictionary.Value;
            }
        }

        /// <summary>
        /// Dictionary of section subtitles for all languages.
        /// </summary>
        [Browsable(false)]
        public TextDictionary SubTitleDictionary
        {
            get
            {
                // Same lazy creation as the title, so SubTitle can read Value without a null
                // check.
                if (_subTitleDictionary == null) _subTitleDictionary = new TextDictionary();
                return _subTitleDictionary;
            }
            set
            {
                _subTitleDictionary = value;
                FirePropertyChanged("SubTitleDictionary");
            }
        }

        /// <summary>
        /// Section subhead.
        /// </summary>
        [Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public string SubTitle
        {
            get
            {
                // Unlike Title, an empty subtitle has no placeholder and yields an empty string.
                if (X.String.IsEmpty(SubTitleDictionary.Value)) return string.Empty; else return SubTitleDictionary.Value;
            }
        }

        /// <summary>
        /// Pictogram of the section in MBD.
        /// </summary>
        public string ImageFileName
        {
            get
            {
                return _imageFileName;
            }
            set
            {
                _imageFileName = value;
                FirePropertyChanged("ImageFileName");
            }
        }

        /// <summary>
        /// Action type.
        /// </summary>
        public ModuleListActionType ActionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
                FirePropertyChanged("ActionType");
            }
        }
        
        /// <summary>
        /// Content section definition.
        /// </summary>
		public ModuleDefinition ModuleDefinition
        {
            get
            {
                // Created lazily so GetUserFiles can always call into it; the setter raises no
                // PropertyChanged, unlike the other setters.
                if (_moduleDefinition == null) _moduleDefinition = new ModuleDefinition();
                return _moduleDefinition;
            }
            set
            {
                _moduleDefinition = value;
            }
        }

        /// <summary>
        /// Settings for launching an external application.
        /// </summary>
        public RunAppParams RunAppParams
        {
            get
            {
                // Lazily created like the other nested objects, so callers always get an instance.
                if (_runAppParams == null) _runAppParams = new RunAppParams();
                return _runAppParams;
            }
            set
            {
                _runAppParams = value;
                FirePropertyChanged("RunAppParams");
            }
        }

        /// <summary>
        /// Indicates whether the section title in another language is specified or not.
        /// </summary>
        [Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEmptyTitle
        {
            get
            {
                // Tests the dictionary value directly, since Title never comes back empty.
                return X.String.IsEmpty(TitleDictionary.Value);
            }
        }

        #endregion
        /// <summary>
        /// Occurs when the property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        private void FirePropertyChanged(string propertyName = "")
        {
            // No subscribers means nothing is raised; the default empty name is the usual signal
            // that all properties changed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns a list of file specifications in the user area that depend on this module list element.
        /// </summary>
        public List<string> GetUserFiles()
        {
            List<string> result = new List<string>();
            // Тексты могут быть только внутри.

            result.AddRange(this.ModuleDefinition.GetUserFiles());

            // Only the icon inside the user area is listed, converted to an absolute path; a
            // built-in icon is skipped.
            if (App.IsUserFilePath(ImageFileName)) result.Add(App.GetAbsoluteFilePath(ImageFileName));

            return result;
        }
    }
}
