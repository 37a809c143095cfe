/*
 * Declares the COM interface for editing metadata in place: get the query writer, change values
 * through it, then call Commit to save them.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("B84E2C09-78C9-4AC4-8BD3-524AE1663A2F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICFastMetadataEncoder
{
    HRESULT Commit();

    HRESULT GetMetadataQueryWriter([MarshalAs(UnmanagedType.Interface)]
    out IWICMetadataQueryWriter? ppIMetadataQueryWriter);
}
