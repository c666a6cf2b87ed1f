namespace LorroTra
{
    /// <summary>
    /// What an AppAction does.
    /// </summary>
    public enum AppActionType
    {
        None,
        GoModule,
        GoBack,
        GoStart,
        RunApp,
        ChangeLanguage,
        SelectLanguage,
        PlaySound,
        SendMailMessage
    }
}
