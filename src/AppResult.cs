namespace LorroTra
{
    /// <summary>
    /// The outcome of App.Run: Errors are shown (App.ShowRunAppErrors), SilentErrors are not.
    /// </summary>
    public enum AppResult
    {
        Success,
        Errors,
        SilentErrors
    }
}
