/*
 * Exposes a GDI device context for a Direct2D render target so GDI calls can draw into it. Each
 * GetDC is paired with a ReleaseDC, whose update rectangle marks the area GDI changed.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("E0DB51C3-6F77-4BAE-B3D5-E47509B35838")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GdiInteropRenderTarget
{
    #region ID2D1GdiInteropRenderTarget
    [PreserveSig]
    HRESULT GetDC(
         D2D1_DC_INITIALIZE_MODE mode, 
         out IntPtr hdc);

    [PreserveSig]
    HRESULT ReleaseDC(ref RECT update);
    #endregion ID2D1GdiInteropRenderTarget

}
