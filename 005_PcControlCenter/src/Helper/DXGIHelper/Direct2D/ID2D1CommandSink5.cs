/*
 * Declares the COM contract that Direct2D calls back, one method per recorded drawing command,
 * when a command list is streamed into a sink. An implementing class receives BeginDraw, then
 * state-setting and drawing calls, then EndDraw. COM interop builds the vtable from the order of
 * the declarations here, not from the inherited C# interfaces. So the members of each sink version
 * are written out region by region, oldest first, with the newest slot last. Reordering, inserting
 * or removing a member shifts every later slot and routes native calls to the wrong method.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.D2D1.ColorManagement;
using PcControlCenter.Helper.DXGIHelper.D2D1.Ink;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("7047dd26-b1e7-44a7-959a-8349e2144fa8")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1CommandSink5 : ID2D1CommandSink4
{
    #region ID2D1CommandSink

    /// <summary>
    /// BeginDraw opens the stream and EndDraw closes it; every other call arrives between the two,
    /// in the order the commands were recorded.
    /// </summary>
    HRESULT BeginDraw();
    HRESULT EndDraw();
    HRESULT SetAntialiasMode(D2D1_ANTIALIAS_MODE antialiasMode);
    /// <summary>
    /// Both tags are 64-bit values, so they are declared as ulong.
    /// </summary>
    HRESULT SetTags(ulong tag1, ulong tag2);
    HRESULT SetTextAntialiasMode(D2D1_TEXT_ANTIALIAS_MODE textAntialiasMode);
    /// <summary>
    /// The parameter is declared nullable, so an implementation must accept null here.
    /// </summary>
    HRESULT SetTextRenderingParams([In] IDWriteRenderingParams? textRenderingParams);
    HRESULT SetTransform([In] D2D1_MATRIX_3X2_F transform);
    HRESULT SetPrimitiveBlend(D2D1_PRIMITIVE_BLEND primitiveBlend);
    HRESULT SetUnitMode(D2D1_UNIT_MODE unitMode);
    HRESULT Clear([In] D2D1_COLOR_F color);
    /// <summary>
    /// baselineOrigin is passed by reference, so the sink reads the caller's point, while the glyph
    /// run and its description are marshalled as structures.
    /// </summary>
    HRESULT DrawGlyphRun([In] ref D2D1_POINT_2F baselineOrigin, [MarshalAs(UnmanagedType.Struct), In] DWRITE_GLYPH_RUN glyphRun, [MarshalAs(UnmanagedType.Struct), In] DWRITE_GLYPH_RUN_DESCRIPTION glyphRunDescription, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush foregroundBrush, DWRITE_MEASURING_MODE measuringMode);
    /// <summary>
    /// point0 comes by reference and point1 by value; strokeStyle is nullable and may arrive as
    /// null.
    /// </summary>
    HRESULT DrawLine([In] ref D2D1_POINT_2F point0, [MarshalAs(UnmanagedType.Struct), In] D2D1_POINT_2F point1, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, float strokeWidth, [MarshalAs(UnmanagedType.Interface), In] ID2D1StrokeStyle? strokeStyle);
    HRESULT DrawGeometry([MarshalAs(UnmanagedType.Interface), In] ID2D1Geometry geometry, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, float strokeWidth, [MarshalAs(UnmanagedType.Interface), In] ID2D1StrokeStyle? strokeStyle);
    HRESULT DrawRectangle([MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F rect, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, float strokeWidth, [MarshalAs(UnmanagedType.Interface), In] ID2D1StrokeStyle? strokeStyle);
    /// <summary>
    /// sourceRectangle selects the part of the bitmap to draw, and perspectiveTransform is a 4x4
    /// matrix applied to it.
    /// </summary>
    HRESULT DrawBitmap([MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap bitmap, [MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F destinationRectangle, float opacity, D2D1_INTERPOLATION_MODE interpolationMode, [MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F sourceRectangle, [MarshalAs(UnmanagedType.Struct), In] D2D1_MATRIX_4X4_F perspectiveTransform);
    HRESULT DrawImage([MarshalAs(UnmanagedType.Interface), In] ID2D1Image image, [In] ref D2D1_POINT_2F targetOffset, [MarshalAs(UnmanagedType.Struct)][In] D2D1_RECT_F imageRectangle, D2D1_INTERPOLATION_MODE interpolationMode, D2D1_COMPOSITE_MODE compositeMode);
    HRESULT DrawGdiMetafile([MarshalAs(UnmanagedType.Interface), In] ID2D1GdiMetafile gdiMetafile, [MarshalAs(UnmanagedType.Struct), In] ref D2D1_POINT_2F targetOffset);
    HRESULT FillMesh([MarshalAs(UnmanagedType.Interface), In] ID2D1Mesh mesh, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush);
    HRESULT FillOpacityMask([MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap opacityMask, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, [MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F destinationRectangle, [MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F sourceRectangle);
    /// <summary>
    /// opacityBrush is a second brush whose opacity is applied on top of the main brush.
    /// </summary>
    HRESULT FillGeometry([MarshalAs(UnmanagedType.Interface), In] ID2D1Geometry geometry, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, [MarshalAs(UnmanagedType.Interface)][In] ID2D1Brush opacityBrush);
    HRESULT FillRectangle([MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F rect, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush);
    /// <summary>
    /// Clips and layers arrive in nested pairs: each PushAxisAlignedClip is closed by a
    /// PopAxisAlignedClip and each PushLayer by a PopLayer, innermost first.
    /// </summary>
    HRESULT PushAxisAlignedClip([MarshalAs(UnmanagedType.Struct), In] D2D1_RECT_F clipRect, D2D1_ANTIALIAS_MODE antialiasMode);
    /// <summary>
    /// The layer is nullable, and the parameters use the version-1 layer description.
    /// </summary>
    HRESULT PushLayer(D2D1_LAYER_PARAMETERS1 layerParameters1, [MarshalAs(UnmanagedType.Interface), In] ID2D1Layer? layer);
    HRESULT PopAxisAlignedClip();
    HRESULT PopLayer();

    #endregion
    #region ID2D1CommandSink1

    /// <summary>
    /// SetPrimitiveBlend1 takes the same enum as SetPrimitiveBlend, but it occupies its own later
    /// slot, so the native side reaches it separately.
    /// </summary>
    HRESULT SetPrimitiveBlend1(D2D1_PRIMITIVE_BLEND primitiveBlend);

    #endregion
    #region ID2D1CommandSink2

    HRESULT DrawInk([MarshalAs(UnmanagedType.Interface), In] ID2D1Ink ink, [MarshalAs(UnmanagedType.Interface), In] ID2D1Brush brush, [MarshalAs(UnmanagedType.Interface), In] ID2D1InkStyle? inkStyle);
    HRESULT DrawGradientMesh([MarshalAs(UnmanagedType.Interface), In] ID2D1GradientMesh gradientMesh);
    /// <summary>
    /// This second DrawGdiMetafile takes destination and source rectangles by reference instead of
    /// an offset, and it has its own slot after the version-2 drawing methods.
    /// </summary>
    HRESULT DrawGdiMetafile([MarshalAs(UnmanagedType.Interface), In] ID2D1GdiMetafile gdiMetafile, [MarshalAs(UnmanagedType.Struct), In] ref D2D1_RECT_F destinationRectangle, [MarshalAs(UnmanagedType.Struct), In] ref D2D1_RECT_F sourceRectangle);

    #endregion
    #region ID2D1CommandSink3

    /// <summary>
    /// startIndex and spriteCount pick a run of sprites from the batch; for example, 4 and 3 draw
    /// sprites 4, 5 and 6.
    /// </summary>
    HRESULT DrawSpriteBatch([MarshalAs(UnmanagedType.Interface), In] ID2D1SpriteBatch spriteBatch, [In] uint startIndex, [In] uint spriteCount, [MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap bitmap, D2D1_BITMAP_INTERPOLATION_MODE interpolationMode, D2D1_SPRITE_OPTIONS spriteOptions);
    /// <summary>
    /// SetPrimitiveBlend2 is another separate slot that carries the same blend enum.
    /// </summary>
    HRESULT SetPrimitiveBlend2(D2D1_PRIMITIVE_BLEND primitiveBlend);

    #endregion
    #region ID2D1CommandSink4

    /// <summary>
    /// blendMode chooses how the image combines with what is already drawn; the offset and the
    /// rectangle are passed by reference.
    /// </summary>
    HRESULT BlendImage([MarshalAs(UnmanagedType.Interface), In] ID2D1Image image, D2D1_BLEND_MODE blendMode, [In] ref D2D1_POINT_2F targetOffset, [MarshalAs(UnmanagedType.Struct), In] ref D2D1_RECT_F imageRectangle, D2D1_INTERPOLATION_MODE interpolationMode);

    #endregion
}
