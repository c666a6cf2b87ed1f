namespace LorroTra
{
    /// <summary>
    /// The ids of the texts the core reads through App.ConfigText (keys of Dict), and the
    /// templates it builds texts with.
    /// </summary>
    public static class T
    {
        public static class App
        {
            public const string CannotCreateAppFolders = "App.CannotCreateAppFolders";
            public const string CannotReadSettingsFile = "App.CannotReadSettingsFile";
            public const string CannotInitializeDatabase = "App.CannotInitializeDatabase";
            public const string AppWindowCreationError = "App.AppWindowCreationError";
            public const string CanNotRunAppBecause_1st = "App.CanNotRunAppBecause_1st";
            public const string CanNotRunAppBecause_2nd = "App.CanNotRunAppBecause_2nd";
            public const string CanNotRunAppBecauseTitle = "App.CanNotRunAppBecauseTitle";
            public const string TaskNotifyMailSubject = "App.TaskNotifyMailSubject";
            public const string TitleLW = "App.TitleLW";
            public const string TitleTemplate_LW = "App.TitleTemplate_LW";
            public const string TitleZALTATRO_LW = "App.TitleZALTATRO_LW";
        }

        public static class Common
        {
            public const string Product = "Common.Product";
            public const string DateTime = "Common.DateTime";
            public const string StartDateTime = "Common.StartDateTime";
            public const string SerialNumber = "Common.SerialNumber";
            public const string OperationSystem = "Common.OperationSystem";
            public const string CurrentUser = "Common.CurrentUser";
        }

        public static class UserMessages
        {
            public const string RestartSkin = "UserMessages.RestartSkin";
        }

        public static class Template
        {
            /// <summary>The id of an enum value's text: the enum's name, then the value.</summary>
            public const string EnumTemplate = "{0}.{1}";
            public const string Dot = "- {0}";
            public const string HtmlIntro = "<html><body>";
            public const string HtmlOutro = "</body></html>";
        }
    }
}
