/*
 * Mirrors Direct2D and DirectWrite value types for interop, nesting smaller structs inside larger
 * ones (the rect in the rounded rect, the point in the ellipse, the pixel format in the render
 * target properties) just as the native types do. Most hold only numbers, enums and nested
 * structs; D2D1_LAYER_PARAMETERS1, DWRITE_GLYPH_RUN and DWRITE_GLYPH_RUN_DESCRIPTION hold
 * interface references, a marshalled BOOL or strings, so the marshaller copies them field by
 * field.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.D2D1.ColorManagement;
using PcControlCenter.Helper.DXGIHelper.DXGI;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

/// <summary>
/// Direct2D structs with the SDK's field order and sizes (d2d1.h, d2d1_1.h, dwrite.h); do not
/// reorder. Floats are 4 bytes, tags 8, enums and BOOLs 4, pointers pointer-sized.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_POINT_2F
{
    public float x;
    public float y;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_SIZE_U
{
    /// <summary>
    /// Unsigned pixel counts, unlike the float sizes elsewhere; the window render target properties
    /// below use it for pixelSize.
    /// </summary>
    public uint width;
    public uint height;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_RECT_F
{
    /// <summary>
    /// Edges, not origin and size: a 100 by 50 rect at (10, 20) is left 10, top 20, right 110,
    /// bottom 70.
    /// </summary>
    public float left;
    public float top;
    public float right;
    public float bottom;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_COLOR_F
{
    public float r;
    public float g;
    public float b;
    public float a;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_ROUNDED_RECT
{
    public D2D1_RECT_F rect;
    public float radiusX;
    public float radiusY;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_ELLIPSE
{
    public D2D1_POINT_2F point;
    public float radiusX;
    public float radiusY;
}

/// <summary>
/// Sixteen floats, row by row (_11 to _44).
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_MATRIX_4X4_F
{
    public float _11, _12, _13, _14;
    public float _21, _22, _23, _24;
    public float _31, _32, _33, _34;
    public float _41, _42, _43, _44;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_PIXEL_FORMAT
{
    public DXGI_FORMAT format;
    public D2D1_ALPHA_MODE alphaMode;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_RENDER_TARGET_PROPERTIES
{
    public D2D1_RENDER_TARGET_TYPE type;
    public D2D1_PIXEL_FORMAT pixelFormat;
    public float dpiX;
    public float dpiY;
    public D2D1_RENDER_TARGET_USAGE usage;
    public D2D1_FEATURE_LEVEL minLevel;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_HWND_RENDER_TARGET_PROPERTIES
{
    /// <summary>
    /// Pointer-sized, so the struct is 4 + 8 + 4 = 16 bytes in a 32-bit process but 8 + 8 + 4 = 20,
    /// padded to 24, in a 64-bit one.
    /// </summary>
    public IntPtr hwnd;
    public D2D1_SIZE_U pixelSize;
    public D2D1_PRESENT_OPTIONS presentOptions;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_STROKE_STYLE_PROPERTIES
{
    public D2D1_CAP_STYLE startCap;
    public D2D1_CAP_STYLE endCap;
    public D2D1_CAP_STYLE dashCap;
    public D2D1_LINE_JOIN lineJoin;
    public float miterLimit;
    public D2D1_DASH_STYLE dashStyle;
    public float dashOffset;
}

/// <summary>
/// The version 1 properties: the base fields, then the transform type.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_STROKE_STYLE_PROPERTIES1
{
    public D2D1_CAP_STYLE startCap;
    public D2D1_CAP_STYLE endCap;
    public D2D1_CAP_STYLE dashCap;
    public D2D1_LINE_JOIN lineJoin;
    public float miterLimit;
    public D2D1_DASH_STYLE dashStyle;
    public float dashOffset;
    /// <summary>
    /// Added last, so the first seven fields keep the same offsets as in
    /// D2D1_STROKE_STYLE_PROPERTIES.
    /// </summary>
    public D2D1_STROKE_TRANSFORM_TYPE transformType;
}

/// <summary>
/// The matrix is embedded in the struct, not pointed to.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_DRAWING_STATE_DESCRIPTION
{
    public D2D1_ANTIALIAS_MODE antialiasMode;
    public D2D1_TEXT_ANTIALIAS_MODE textAntialiasMode;
    /// <summary>
    /// The two 4-byte enums before it bring tag1 to offset 8, which is already 8-byte aligned, so
    /// no padding is inserted.
    /// </summary>
    public ulong tag1;
    public ulong tag2;
    public D2D1_MATRIX_3X2_F transform;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_DRAWING_STATE_DESCRIPTION1
{
    public D2D1_ANTIALIAS_MODE antialiasMode;
    public D2D1_TEXT_ANTIALIAS_MODE textAntialiasMode;
    public ulong tag1;
    public ulong tag2;
    public D2D1_MATRIX_3X2_F transform;
    /// <summary>
    /// The version 1 fields follow the matrix, so the leading fields keep the offsets of
    /// D2D1_DRAWING_STATE_DESCRIPTION.
    /// </summary>
    public D2D1_PRIMITIVE_BLEND primitiveBlend;
    public D2D1_UNIT_MODE unitMode;
}

[StructLayout(LayoutKind.Sequential)]
public struct D2D1_PRINT_CONTROL_PROPERTIES
{
    public D2D1_PRINT_FONT_SUBSET_MODE fontSubset;
    public float rasterDPI;
    public D2D1_COLOR_SPACE colorSpace;
}

/// <summary>
/// The mask geometry and the opacity brush may be null.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_LAYER_PARAMETERS1
{
    public D2D1_RECT_F contentBounds;
    /// <summary>
    /// Marshalled as a COM interface pointer, which makes the struct non-blittable.
    /// </summary>
    [MarshalAs(UnmanagedType.Interface)]
    public ID2D1Geometry geometricMask;
    public D2D1_ANTIALIAS_MODE maskAntialiasMode;
    public D2D1_MATRIX_3X2_F maskTransform;
    public float opacity;
    [MarshalAs(UnmanagedType.Interface)]
    public ID2D1Brush opacityBrush;
    public D2D1_LAYER_OPTIONS1 layerOptions;
}

/// <summary>
/// fontFace is an IDWriteFontFace pointer; the three arrays hold glyphCount entries each.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DWRITE_GLYPH_RUN
{
    public IntPtr fontFace;
    public float fontEmSize;
    public uint glyphCount;
    /// <summary>
    /// The arrays hold 16-bit glyph indices, 4-byte float advances and two-float offsets; with
    /// glyphCount 3 they span 6, 12 and 24 bytes.
    /// </summary>
    public IntPtr glyphIndices;
    public IntPtr glyphAdvances;
    public IntPtr glyphOffsets;
    [MarshalAs(UnmanagedType.Bool)]
    public bool isSideways;
    /// <summary>
    /// An odd level marks a right-to-left run.
    /// </summary>
    public uint bidiLevel;
}

/// <summary>
/// clusterMap holds stringLength 16-bit entries.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct DWRITE_GLYPH_RUN_DESCRIPTION
{
    [MarshalAs(UnmanagedType.LPWStr)]
    public string localeName;
    /// <summary>
    /// The verbatim identifier lets the field use the name of the string keyword; the marshaller
    /// passes a native UTF-16 copy.
    /// </summary>
    [MarshalAs(UnmanagedType.LPWStr)]
    public string @string;
    public uint stringLength;
    public IntPtr clusterMap;
    public uint textPosition;
}
