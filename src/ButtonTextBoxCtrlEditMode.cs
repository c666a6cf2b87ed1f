namespace LorroTra
{
    /// <summary>
    /// What a ButtonTextBoxCtrl edits: plain text, a text dictionary or a web url.
    /// </summary>
    public enum ButtonTextBoxCtrlEditMode
    {
        Text,
        TextDictionary,
        WebUrl
    }
}
