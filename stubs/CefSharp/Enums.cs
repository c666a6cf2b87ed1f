// Stand-in for CefSharp (the Chromium browser engine): the enums in the signatures of the
// project's Chromium handlers, with only the values the project names.
namespace CefSharp
{
    /// <summary>What a resource load does next.</summary>
    public enum CefReturnValue
    {
        Continue
    }

    /// <summary>The error of a failed request (certificate errors).</summary>
    public enum CefErrorCode
    {
    }

    /// <summary>How a render process ended.</summary>
    public enum CefTerminationStatus
    {
    }

    /// <summary>Where a link asks to be opened.</summary>
    public enum WindowOpenDisposition
    {
    }
}
