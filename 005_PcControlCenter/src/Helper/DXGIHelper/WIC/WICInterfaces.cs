using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

// WIC objects the declared factory, converter and palette pass in and out, with the SDK's
// interface ids and bases (wincodec.h). No slot of them is called from managed code, so none is
// declared; a method added later must first repeat every slot before it, in SDK order.

[ComImport]
[Guid("00000120-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapSource
{
}

[ComImport]
[Guid("00000121-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmap : IWICBitmapSource
{
}

[ComImport]
[Guid("3b16811b-6a43-4ec9-a813-3d930c13b940")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapFrameDecode : IWICBitmapSource
{
}

[ComImport]
[Guid("00000302-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapScaler : IWICBitmapSource
{
}

[ComImport]
[Guid("e4fbcf03-223d-4e81-9333-d635556dd1b5")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapClipper : IWICBitmapSource
{
}

[ComImport]
[Guid("5009834f-2d6a-41ce-9e1b-17c5aff7a782")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapFlipRotator : IWICBitmapSource
{
}

[ComImport]
[Guid("9edde9e7-8dee-47ea-99df-e6faf2ed44bf")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapDecoder
{
}

[ComImport]
[Guid("00000103-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICBitmapEncoder
{
}

[ComImport]
[Guid("3c613a02-34b2-44ea-9a7c-45aea9c6fd6d")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICColorContext
{
}

[ComImport]
[Guid("135ff860-22b7-4ddf-b0f6-218f4f299a43")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWICStream : IStream
{
}
