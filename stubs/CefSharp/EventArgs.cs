// Stand-in for CefSharp (the Chromium browser engine): the event arguments the project's
// Chromium control and display handler receive. The stand-in engine raises none of them.
using System;

namespace CefSharp
{
    public class LoadingStateChangedEventArgs : EventArgs
    {
    }

    public class LoadErrorEventArgs : EventArgs
    {
    }

    public class StatusMessageEventArgs : EventArgs
    {
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
    }

    public class AddressChangedEventArgs : EventArgs
    {
    }

    public class TitleChangedEventArgs : EventArgs
    {
    }
}
