namespace LorroTra
{
    /// <summary>The search engine of the browser's search box (see X.Internet.GetSearchUrl).</summary>
    public enum WebSearchProvider
    {
        Google,
        Bing,
        Yahoo
    }
}
