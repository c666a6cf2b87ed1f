namespace LorroTra
{
    /// <summary>An application of the collection has changed.</summary>
    public delegate void WebExplorerApplicationChangedDelegate(WebExplorerApplicationsCollection sender, WebExplorerApplication application);
}
