using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// A device's property store (IPropertyStore of propsys.h), its methods in vtable order up to
    /// the last one used.
    /// </summary>
    [ComImport, Guid("886D8EEB-8CF2-4446-8D02-CDBA1DBDCF99"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPropertyStore
    {
        [PreserveSig]
        int GetCount(out int count);
        [PreserveSig]
        int GetAt(int iProp, out PropertyKey pkey);
        [PreserveSig]
        int GetValue(ref PropertyKey key, out PropVariant pv);
    }
}
