namespace LorroTra
{
    /// <summary>
    /// How ConfigWindow.SaveDocument saves: to the current file, to a new file that becomes the
    /// current one, or to a copy that leaves the current file as it is.
    /// </summary>
    public enum SaveType
    {
        Save,
        SaveAs,
        SaveCopyAs
    }
}
