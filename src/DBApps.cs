namespace LorroTra
{
    /// <summary>
    /// One entry of DBAppsCollections. No code reads or writes its members, so it has none.
    /// </summary>
    public class DBApps
    {
    }
}
