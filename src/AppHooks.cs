namespace LorroTra
{
    /// <summary>
    /// What the kiosk sets up around its hooks for the time it runs (App.Run starts it, App.Exit
    /// stops it): the system's keyboard hook timeout, which the watchdog's keyboard hook needs.
    /// </summary>
    public class AppHooks
    {
        public void Start()
        {
            LorroTra.X.Sys.SetKeyboardHookTimeout();
        }

        public void Stop()
        {
        }
    }
}
