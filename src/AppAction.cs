using System;
using System.Collections.Generic;
using System.Windows;

namespace LorroTra {
    /// <summary>
    /// Describes an action of the application and the parameters it needs.
    /// </summary>
    public class AppAction {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public AppActionType Type {
            get;
            set;
        }

        ModuleDefinition v_ModuleDefinition;
        /// <summary>
        /// Gets or sets the module definition, used when the Type is a AppActionType.Module.
        /// </summary>
        public ModuleDefinition ModuleDefinition {
            get {
                // Reading the property never gives null; a default definition is created the first
                // time it is read.
                if (v_ModuleDefinition == null) v_ModuleDefinition = new ModuleDefinition();
                return v_ModuleDefinition;
            }
            set {
                v_ModuleDefinition = value;
            }
        }

        /// <summary>
        /// The private run app params.
        /// </summary>
        RunAppParams v_RunAppParams;

        /// <summary>
        /// Gets or sets the run application params, used when the type is AppActionType.RunApp.
        /// </summary>
        public RunAppParams RunAppParams {
            get {
                if (v_RunAppParams == null) v_RunAppParams = new RunAppParams();
                return v_RunAppParams;
            }
            set {
                v_RunAppParams = value;
            }
        }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        public Lang Language {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the change language button state.
        /// </summary>
        public ChangeLanguageButtonState ChangeLanguageButtonState {
            get;
            set;
        }

        /// <summary>
        /// The file path dictionary.
        /// </summary>
        TextDictionary v_FilePath;

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        public TextDictionary FilePath {
            get {
                if (v_FilePath == null) v_FilePath = new TextDictionary();
                return v_FilePath;
            }
            set {
                v_FilePath = value;
            }
        }

        /// <summary>
        /// The title dictionary.
        /// </summary>
        TextDictionary v_Title;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public TextDictionary Title {
            get {
                if (v_Title == null) v_Title = new TextDictionary();
                return v_Title;
            }
            set {
                v_Title = value;
            }
        }

        /// <summary>
        /// Gets or sets the audio volume.
        /// </summary>
        public double AudioVolume {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if not show player window.
        /// </summary>
        public bool NotShowPlayerWindow {
            get;
            set;
        }

        /// <summary>
        /// The SendMailMessage setting.
        /// </summary>
        SendMailMessageSettings v_SendMailMessage;

        /// <summary>
        /// Gets or sets if SendMailMessage settings. 
        /// </summary>
        public SendMailMessageSettings SendMailMessage
        {
            get
            {
                if (v_SendMailMessage == null) v_SendMailMessage = new SendMailMessageSettings();
                return v_SendMailMessage;
            }
            set
            {
                v_SendMailMessage = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppAction"/> class.
        /// </summary>
        public AppAction() {
            // Assigning null through the setters only clears the backing fields; the getters then
            // create empty objects when they are first read.
            Type = AppActionType.None;
            ModuleDefinition = null;
            RunAppParams = null;
            Language = Lang.none;
            ChangeLanguageButtonState = ChangeLanguageButtonState.Disabled;
            FilePath = null;
            Title = null;
            // The default volume is 0.5, halfway between 0 and 1 if the player takes values in
            // that range.
            AudioVolume = 0.5;
            NotShowPlayerWindow = false;
            SendMailMessage = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppAction"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public AppAction(AppActionType type) : base() {
            // Type is set to None first and then overwritten with the argument, so the constructor
            // ends with the given type and every other field at the same defaults as the
            // parameterless constructor.
            Type = AppActionType.None;
            ModuleDefinition = null;
            RunAppParams = null;
            Language = Lang.none;
            ChangeLanguageButtonState = ChangeLanguageButtonState.Disabled;
            FilePath = null;
            Title = null;
            AudioVolume = 0.5;
            NotShowPlayerWindow = false;
            SendMailMessage = null;
            Type = type;
        }

        /// <summary>
        /// Gets the user files.
        /// </summary>
        /// <returns></returns>
        public List<string> GetUserFiles() {
            // Reading ModuleDefinition and FilePath here creates empty defaults when they are
            // unset, so a fresh action returns whatever the empty objects report and not a null
            // error.
            List<string> files = new List<string>();
            files.AddRange(this.ModuleDefinition.GetUserFiles());
            files.AddRange(this.FilePath.GetUserFiles());
            return files;
        }
    }

    /// <summary>
    /// Send mail message settings.
    /// </summary>
    public class SendMailMessageSettings
    {
        /// <summary>
        /// The Address dictionary.
        /// </summary>
        TextDictionary v_Address;

        /// <summary>
        /// The Subject dictionary.
        /// </summary>
        TextDictionary v_Subject;

        /// <summary>
        /// The Message dictionary.
        /// </summary>
        TextDictionary v_Message;

        /// <summary>
        /// Gets or sets the Address dictionary.
        /// </summary>
        public TextDictionary Address
        {
            get
            {
                // Address, Subject and Message are created the first time they are read, so
                // callers never have to check them for null.
                if (v_Address == null) v_Address = new TextDictionary();
                return v_Address;
            }
            set
            {
                v_Address = value;
            }
        }

        /// <summary>
        /// Gets or sets the Subject dictionary.
        /// </summary>
        public TextDictionary Subject
        {
            get
            {
                if (v_Subject == null) v_Subject = new TextDictionary();
                return v_Subject;
            }
            set
            {
                v_Subject = value;
            }
        }

        /// <summary>
        /// Gets or sets the Message dictionary.
        /// </summary>
        public TextDictionary Message
        {
            get
            {
                if (v_Message == null) v_Message = new TextDictionary();
                return v_Message;
            }
            set
            {
                v_Message = value;
            }
        }

        /// <summary>
        /// The show info.
        /// </summary>
        bool v_ShowInfo;

        /// <summary>
        /// Gets or sets the show info.
        /// </summary>
        public bool ShowInfo
        {
            get
            {
                return v_ShowInfo;
            }
            set
            {
                v_ShowInfo = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SendMailMessageSettings"/> class.
        /// </summary>
        public SendMailMessageSettings()
        {
            v_Address = null;
            v_Subject = null;
            v_Message = null;
            // ShowInfo defaults to true, while a bool left unset would otherwise be false.
            v_ShowInfo = true;
        }
    }
}
