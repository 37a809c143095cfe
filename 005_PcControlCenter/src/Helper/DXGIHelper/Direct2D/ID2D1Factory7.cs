/*
 * Describes the newest factory level here. Its only addition is a CreateDevice overload that
 * returns ID2D1Device6, and everything before that repeats the inherited factory methods so the
 * native vtable lines up slot by slot. A managed cast from a native factory object to this type
 * triggers a QueryInterface for the Guid below. Callers check each returned HRESULT, except with
 * the CreateStrokeStyle variant that lacks PreserveSig, which throws instead.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;
namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("BDC2BDD3-B96C-4DE6-BDF7-99D4745454DE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Factory7 : ID2D1Factory6
{
    #region ID2D1Factory
    [PreserveSig]
    HRESULT ReloadSystemMetrics();

    [PreserveSig]
    HRESULT GetDesktopDpi(out float dpiX, out float dpiY);

    [PreserveSig]
    HRESULT CreateRectangleGeometry(ref D2D1_RECT_F rectangle, out ID2D1RectangleGeometry rectangleGeometry);
    [PreserveSig]
    HRESULT CreateRoundedRectangleGeometry(D2D1_ROUNDED_RECT roundedRectangle, out ID2D1RoundedRectangleGeometry roundedRectangleGeometry);
    /// <summary>
    /// The ellipse is given as a center point and two radii. A circle 10 units across at the origin
    /// therefore has center (0, 0) and both radii 5.
    /// </summary>
    [PreserveSig]
    HRESULT CreateEllipseGeometry(ref D2D1_ELLIPSE ellipse, out ID2D1EllipseGeometry ellipseGeometry);
    [PreserveSig]
    HRESULT CreateGeometryGroup(D2D1_FILL_MODE fillMode, [MarshalAs(UnmanagedType.LPArray)] ID2D1Geometry[] geometries, uint geometriesCount, out ID2D1GeometryGroup geometryGroup);
    [PreserveSig]
    HRESULT CreateTransformedGeometry(ID2D1Geometry sourceGeometry, D2D1_MATRIX_3X2_F transform,out ID2D1TransformedGeometry transformedGeometry);
    [PreserveSig]
    HRESULT CreatePathGeometry(out ID2D1PathGeometry pathGeometry);
    #endregion

    #region

    ID2D1StrokeStyle CreateStrokeStyle(D2D1_STROKE_STYLE_PROPERTIES strokeStyleProperties, [MarshalAs(UnmanagedType.LPArray)] float[]? dashes = null, uint dashesCount=0);
    [PreserveSig]
    HRESULT CreateDrawingStateBlock(D2D1_DRAWING_STATE_DESCRIPTION drawingStateDescription, IDWriteRenderingParams textRenderingParams, out ID2D1DrawingStateBlock drawingStateBlock);
    #endregion

    #region

    [PreserveSig]
    HRESULT CreateWicBitmapRenderTarget(IWICBitmap target,D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties,out ID2D1RenderTarget renderTarget);
    #endregion
    #region

    /// <summary>
    /// Both property structs are passed by ref. The hwnd properties name the window and pixel size
    /// that the returned target draws into.
    /// </summary>
    [PreserveSig]
    HRESULT CreateHwndRenderTarget(
        ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties,
        ref D2D1_HWND_RENDER_TARGET_PROPERTIES hwndRenderTargetProperties,
        out ID2D1HwndRenderTarget hwndRenderTarget);
    #endregion
    #region
    /// <summary>
    /// Takes a raw DXGI surface pointer rather than a managed wrapper. The result is written back
    /// into the ref variable the caller supplies.
    /// </summary>
    [PreserveSig]
    HRESULT CreateDxgiSurfaceRenderTarget(IntPtr dxgiSurface, ref  D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties,  ref ID2D1RenderTarget renderTarget);
   
    #endregion
    #region

    [PreserveSig]

    HRESULT CreateDCRenderTarget(
        ref D2D1_RENDER_TARGET_PROPERTIES renderTargetProperties, 
        ref ID2D1DCRenderTarget dcRenderTarget);
    #endregion

    #region

    [PreserveSig]
    HRESULT CreateDevice(
        IDXGIDevice dxgiDevice,
        out ID2D1Device d2dDevice);
    #endregion
    #region

    /// <summary>
    /// The dashes parameter is an array, as in the other CreateStrokeStyle.
    /// </summary>
    [PreserveSig]
    HRESULT CreateStrokeStyle(D2D1_STROKE_STYLE_PROPERTIES1 strokeStyleProperties, [MarshalAs(UnmanagedType.LPArray)] float[]? dashes, uint dashesCount,
        out ID2D1StrokeStyle1 strokeStyle);
    #endregion
    #region

    /// <summary>
    /// Shares its name with the earlier CreatePathGeometry, and the out type selects this slot,
    /// which yields ID2D1PathGeometry1. The geometry starts empty and is filled through a sink
    /// opened on it afterwards.
    /// </summary>
    [PreserveSig]
    HRESULT CreatePathGeometry(out ID2D1PathGeometry1 pathGeometry);
    #endregion
    #region

    [PreserveSig]
    HRESULT CreateDrawingStateBlock(D2D1_DRAWING_STATE_DESCRIPTION1 drawingStateDescription, IDWriteRenderingParams textRenderingParams, out ID2D1DrawingStateBlock1 drawingStateBlock);
    #endregion
    #region

    /// <summary>
    /// Reads the metafile from the COM stream. The result can replay its records into a sink or
    /// report its bounds.
    /// </summary>
    [PreserveSig]
    HRESULT CreateGdiMetafile(System.Runtime.InteropServices.ComTypes.IStream metafileStream,out ID2D1GdiMetafile metafile);
    #endregion
    #region

    [PreserveSig]
    HRESULT RegisterEffectFromStream(ref Guid classId, System.Runtime.InteropServices.ComTypes.IStream propertyXml, IntPtr bindings, uint bindingsCount, IntPtr effectFactory);
    /// <summary>
    /// The XML string is marshalled as a null-terminated UTF-16 string. The native pointers for
    /// bindings and the factory callback are passed through unchanged.
    /// </summary>
    [PreserveSig]
    HRESULT RegisterEffectFromString(ref Guid classId, [MarshalAs(UnmanagedType.LPWStr)] string propertyXml, IntPtr bindings, uint bindingsCount, IntPtr effectFactory);
    [PreserveSig]
    HRESULT UnregisterEffect(ref Guid classId);
    [PreserveSig]
    HRESULT GetRegisteredEffects(IntPtr effects, uint effectsCount, out uint effectsReturned, out uint effectsRegistered);
    [PreserveSig]
    HRESULT GetEffectProperties(ref Guid effectId, out IntPtr properties);
    #endregion
    #region ID2D1Factory2 functions
    /// <summary>
    /// The first of the device overloads added after the base level. Each step up returns the next
    /// device interface, ending with ID2D1Device6 at the bottom.
    /// </summary>
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device1 d2dDevice1);
    #endregion

    #region ID2D1Factory3 functions
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device2 d2dDevice2);
    #endregion

    #region ID2D1Factory4 functions
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device3 d2dDevice3);
    #endregion (ID2D1Factory4 functions)

    #region ID2D1Factory5 functions
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device4 d2dDevice4);
    #endregion (ID2D1Factory5 functions)

    #region ID2D1Factory6 functions
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device5 d2dDevice5);
    #endregion (ID2D1Factory6 functions)

    #region ID2D1Factory7 functions
    /// <summary>
    /// The newest slot, so it stays last. A further level would append its overload after this one.
    /// </summary>
    [PreserveSig]
    HRESULT CreateDevice(IDXGIDevice dxgiDevice, out ID2D1Device6 d2dDevice6);
    #endregion (ID2D1Factory7 functions)
}
