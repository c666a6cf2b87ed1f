using System.Windows;

namespace LorroTra
{
    /// <summary>
    /// The Module.AppAction routed event: the action a module asks the window to carry out.
    /// </summary>
    public class AppActionEventArgs : RoutedEventArgs
    {
        public AppActionEventArgs(AppAction action)
        {
            Action = action;
        }

        public AppAction Action { get; private set; }
    }
}
