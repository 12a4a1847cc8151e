/*
 * A COM interop declaration exposing only execCommand, called through DispId 1065. TypeIdentifier
 * and the GUID make it type-equivalent to other declarations of the interface.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    // Summary:
    //     Creates custom document properties and methods.
    [ComImport]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// showUI defaults to false when omitted, and value is marshaled as a VARIANT.
        /// </summary>
        [DispId(1065)]
        bool execCommand([In][MarshalAs(UnmanagedType.BStr)] string cmdID, [Optional, DefaultParameterValue(false), In] bool showUI, [Optional][In][MarshalAs(UnmanagedType.Struct)] object value);
    }
}
