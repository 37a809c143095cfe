namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

/// <summary>
/// Direct2D and DirectWrite enums of the interop declarations, each 32 bits wide as in the SDK.
/// They only type parameters and struct fields that no code here fills in, so no value is named;
/// a caller casts the SDK's number.
/// </summary>
public enum D2D1_ANTIALIAS_MODE { }
public enum D2D1_TEXT_ANTIALIAS_MODE { }
public enum D2D1_PRIMITIVE_BLEND { }
public enum D2D1_UNIT_MODE { }
public enum D2D1_INTERPOLATION_MODE { }
public enum D2D1_BITMAP_INTERPOLATION_MODE { }
public enum D2D1_COMPOSITE_MODE { }
public enum D2D1_BLEND_MODE { }
public enum D2D1_SPRITE_OPTIONS { }
public enum D2D1_DEVICE_CONTEXT_OPTIONS { }
public enum D2D1_RENDERING_PRIORITY { }
public enum D2D1_FILL_MODE { }
public enum D2D1_DC_INITIALIZE_MODE { }
public enum D2D1_CAP_STYLE { }
public enum D2D1_LINE_JOIN { }
public enum D2D1_DASH_STYLE { }
public enum D2D1_STROKE_TRANSFORM_TYPE { }
public enum D2D1_RENDER_TARGET_TYPE { }
public enum D2D1_RENDER_TARGET_USAGE { }
public enum D2D1_FEATURE_LEVEL { }
public enum D2D1_ALPHA_MODE { }
public enum D2D1_PRESENT_OPTIONS { }
public enum D2D1_PRINT_FONT_SUBSET_MODE { }
public enum D2D1_LAYER_OPTIONS1 { }
public enum DWRITE_MEASURING_MODE { }
