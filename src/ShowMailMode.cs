namespace LorroTra
{
    /// <summary>
    /// Whether a mail is shown as plain text or as HTML.
    /// </summary>
    public enum ShowMailMode
    {
        None,
        Text,
        Html
    }
}
