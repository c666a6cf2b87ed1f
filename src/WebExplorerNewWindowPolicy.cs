namespace LorroTra
{
    /// <summary>
    /// What the web explorer does when a page opens a new window: refuse it, open it in a new tab,
    /// or open it in place of the current tab's browser.
    /// </summary>
    public enum WebExplorerNewWindowPolicy
    {
        Disabled,
        Enabled,
        Replace
    }
}
