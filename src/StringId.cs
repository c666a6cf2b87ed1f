namespace LorroTra
{
    /// <summary>
    /// Keys of texts for App.ConfigText; each key is its own name.
    /// </summary>
    public static class StringId
    {
        public const string Cmmn_Delete = "Cmmn_Delete";
        public const string Cmmn_Search = "Cmmn_Search";
        public const string App_Picture_Selection = "App_Picture_Selection";
        public const string Mdle_Mdle10_Title = "Mdle_Mdle10_Title";
        public const string Mdle_Mdle10_HomepageUrl = "Mdle_Mdle10_HomepageUrl";
        public const string Mdle_Mdle10_BrowserEngine = "Mdle_Mdle10_BrowserEngine";
    }
}
