namespace LorroTra
{
    /// <summary>
    /// What the trial dialog ends with.
    /// </summary>
    public enum TrialDialogResult
    {
        OK,
        Error,
        Restart
    }
}
