using System.Runtime.InteropServices;

namespace LorroTra.mshtml
{
    //
    // Summary:
    //     An element of an HTML document. Only the type is used here (IHTMLDocument3.documentElement);
    //     the callers cast it to IHTMLElement2.
    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLElement
    {
    }
}
