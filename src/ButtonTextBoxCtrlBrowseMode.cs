namespace LorroTra
{
    /// <summary>
    /// What the browse button of a ButtonTextBoxCtrl opens: nothing, a file to open, a file to
    /// save or a folder.
    /// </summary>
    public enum ButtonTextBoxCtrlBrowseMode
    {
        None,
        File,
        SaveFile,
        Folder
    }
}
