/*
 * Mirrors the native PROPVARIANT layout for Core Audio interop: a two-byte type tag, three
 * reserved shorts, then a union at offset 8 in which every value field overlaps. Value reads the
 * tag and returns the matching view, copying strings and blob bytes into managed objects.
 */
using System;
using System.Runtime.InteropServices;

namespace CoreAudioApi
{
    /// <summary>
    /// Sequential layout puts the byte count before the data pointer, matching the native BLOB
    /// pair.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Blob
    {
        internal int Length;
        internal IntPtr Data;
    }
}

namespace CoreAudioApi
{
    [StructLayout(LayoutKind.Explicit)]
    public struct PropVariant
    {
        [FieldOffset(0)] private Int16 varType;
        [FieldOffset(2)] private Int16 wReserved1;
        [FieldOffset(4)] private Int16 wReserved2;
        [FieldOffset(6)] private Int16 wReserved3;
        /// <summary>
        /// All of these share offset 8, so only the field matching varType holds a meaningful
        /// value; reading another reinterprets the same bytes.
        /// </summary>
        [FieldOffset(8)] private sbyte cVal;
        [FieldOffset(8)] private Byte bVal;
        [FieldOffset(8)] private Int16 iVal;
        [FieldOffset(8)] private UInt16 uiVal;
        [FieldOffset(8)] private Int32 lVal;
        [FieldOffset(8)] private UInt32 ulVal;
        [FieldOffset(8)] private Int64 hVal;
        [FieldOffset(8)] private UInt64 uhVal;
        [FieldOffset(8)] private float fltVal;
        [FieldOffset(8)] private double dblVal;
        [FieldOffset(8)] private Blob Blob;
        [FieldOffset(8)] private System.DateTime date;
        [FieldOffset(8)] private bool boolVal;
        [FieldOffset(8)] private Int32 scode;
        [FieldOffset(8)] private System.Runtime.InteropServices.ComTypes.FILETIME filetime;
        [FieldOffset(8)] private IntPtr pwszVal;

        internal byte[] GetBlobData()
        {
            // Copies byte by byte from the unmanaged pointer, widened to long so the addition also
            // holds on 64-bit. Example: Length 3 reads Data+0, Data+1 and Data+2; Length 0 gives
            // an empty array.
            byte[] Result = new byte[Blob.Length];
            for (int i = 0; i < Blob.Length; i++)
            {
                Result[i] = Marshal.ReadByte((IntPtr)((long)Blob.Data + i));
            }
            return Result;
        }

        public object Value
        {
            get
            {
                VarEnum vt = (VarEnum)varType;

                switch (vt)
                {
                    case VarEnum.VT_LPWSTR:
                        return Marshal.PtrToStringUni(pwszVal);
                    case VarEnum.VT_UI4:
                        return ulVal;
                    case VarEnum.VT_I1:
                        return bVal;
                    case VarEnum.VT_I2:
                        return iVal;
                    case VarEnum.VT_I4:
                        return lVal;
                    case VarEnum.VT_INT:
                        return iVal;
                    case VarEnum.VT_I8:
                        return hVal;
                    case VarEnum.VT_BLOB:
                        return GetBlobData();
                    default:
                        // Unhandled tags return a descriptive string instead of throwing, for
                        // example VT_BOOL yields "Type is VT_BOOL", so callers must check the
                        // returned type.
                        return "Type is " + vt;
                }
            }
        }
    }
}
