namespace LorroTra
{
    /// <summary>
    /// A window the application can close from outside.
    /// </summary>
    public interface IWindowClosable
    {
        void KillWindow();
    }
}
