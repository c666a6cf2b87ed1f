namespace LorroTra
{
    /// <summary>
    /// Keys of texts for App.ConfigText used by the web explorer's applications panel; each key is
    /// its own name.
    /// </summary>
    public static class ConfigTextId
    {
        public const string WebAppsTab = "WebAppsTab";
        public const string WebExplorerAppEnabled = "WebExplorerAppEnabled";
        public const string WebExplorerAppsList = "WebExplorerAppsList";
        public const string WebExplorerAppAdd = "WebExplorerAppAdd";
        public const string WebExplorerAppUrl = "WebExplorerAppUrl";
        public const string WebExplorerAppTitle = "WebExplorerAppTitle";
        public const string WebExplorerAppDeleteQuestion = "WebExplorerAppDeleteQuestion";
    }
}
