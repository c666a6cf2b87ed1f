using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Xml.Serialization;
using WebBrowser = System.Windows.Forms.WebBrowser;

namespace LorroTra.mshtml
{
    //
    // 摘要: 
    //     Exposes properties and methods specific to objects of the HTML type. The IHTMLDocument3
    //     interface is the main interface for the HTML document object.
    [ComImport]
    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument3
    {
        //
        // 摘要: 
        //     Gets the document root element when the root element is the first child element
        //     of the document object. The root element is the element for the document object
        //     in the object model. For HTML, the Document root element is the HTML element.
        IHTMLElement documentElement { [DispId(1075)] [return: MarshalAs(UnmanagedType.Interface)] get; }


    }

    //
    // 摘要: 
    //     Exposes additional properties and methods for manipulating elements.The IHTMLElement2
    //     interface supports the properties, methods and events defined on the IHTMLElement
    //     interface.
    [TypeIdentifier]
    [ComImport]
    [Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement2
    {
        //
        // 摘要: 
        //     Sets or retrieves the distance between the top of the object and the topmost
        //     portion of the content currently visible in the window.
        //
        // 返回结果: 
        //     The vertical scroll offset in pixels.
        int scrollTop { [DispId(-2147417053)] get; [DispId(-2147417053)] [param: In] set; }
        //
        // 摘要: 
        //     Sets or retrieves the distance between the left edge of the object and the
        //     leftmost portion of the content currently visible in the window.
        //
        // 返回结果: 
        //     The horizontal scroll offset, in pixels.
        int scrollLeft { [DispId(-2147417052)] get; [DispId(-2147417052)] [param: In] set; }


    }
}
