namespace LorroTra
{
    /// <summary>
    /// The browse button TextDictionaryWindow offers beside its texts: none, pick a file or pick
    /// a folder.
    /// </summary>
    public enum TextDictionaryWindowButtonType
    {
        None,
        File,
        Folder
    }
}
