namespace PcControlCenter.Helper.DXGIHelper.D2D1.ColorManagement;

/// <summary>
/// Color precision and color space enums of d2d1_1.h, 32 bits wide. They only type parameters and
/// fields that no code here fills in, so no value is named.
/// </summary>
public enum D2D1_BUFFER_PRECISION { }
public enum D2D1_CHANNEL_DEPTH { }
public enum D2D1_COLOR_SPACE { }
