/*
 * Adds GetDpi and GetSourceBounds to the metafile interface. The three inherited members are
 * redeclared first so that the two new methods take the fourth and fifth vtable slots, matching
 * the native layout.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("2E69F9E8-DD3F-4BF9-95BA-C04F49D788DF")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GdiMetafile1 :
      ID2D1GdiMetafile
{
    #region ID2D1GdiMetafile
    #region ID2D1Resource
    [PreserveSig]
    void GetFactory(out ID2D1Factory factory);
    #endregion ID2D1Resource

    [PreserveSig]
    HRESULT Stream(ID2D1GdiMetafileSink sink);

    [PreserveSig]
    HRESULT GetBounds(out D2D1_RECT_F bounds);
    #endregion ID2D1GdiMetafile

    #region ID2D1GdiMetafile1
    [PreserveSig]
    HRESULT GetDpi(out float dpiX, out float dpiY);

    [PreserveSig]
    HRESULT GetSourceBounds(
        out D2D1_RECT_F bounds);
    #endregion
}
