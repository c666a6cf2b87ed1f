namespace LorroTra
{
    /// <summary>
    /// The window of the Basic edition; all behaviour comes from AppWindow.
    /// </summary>
    public class BasicAppWindow : AppWindow
    {
        public BasicAppWindow()
            : base()
        {
        }
    }
}
