namespace LorroTra
{
    /// <summary>
    /// A window that the kiosk can close from outside.
    /// </summary>
    public interface IPopupWindow
    {
        void KillWindow();
    }
}
