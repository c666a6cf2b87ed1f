namespace LorroTra
{
    /// <summary>
    /// The kind of licence a LicenseAttribute names.
    /// </summary>
    public enum LicenseType
    {
        Trial
    }
}
