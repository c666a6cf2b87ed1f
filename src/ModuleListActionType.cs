namespace LorroTra
{
    /// <summary>
    /// What a list module item does when clicked.
    /// </summary>
    public enum ModuleListActionType
    {
        None,
        GoModule,
        RunApp
    }
}
