namespace LorroTra
{
    /// <summary>
    /// Raised by DriveInfoExCollection when a property of one of its drives changes.
    /// </summary>
    public delegate void DriveInfoExChangedDelegate(DriveInfoExCollection sender, DriveInfoEx item);
}
