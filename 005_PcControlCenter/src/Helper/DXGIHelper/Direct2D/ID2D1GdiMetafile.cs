/*
 * Wraps a GDI metafile loaded through a Direct2D factory. Stream replays the metafile's records
 * one at a time into the sink the caller supplies, and GetBounds reports the area the content
 * covers.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("2F543DC3-CFC1-4211-864F-CFD91C6F3395")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GdiMetafile : ID2D1Resource
{
    #region ID2D1Resource
    /// <summary>
    /// This call returns nothing; there is no HRESULT to check.
    /// </summary>
    [PreserveSig]
    void GetFactory(out ID2D1Factory factory);
    #endregion ID2D1Resource

    [PreserveSig]
    HRESULT Stream(ID2D1GdiMetafileSink sink);

    [PreserveSig]
    HRESULT GetBounds(out D2D1_RECT_F bounds);
}
