/*
 * Callback that managed code implements to receive metafile records while ID2D1GdiMetafile.Stream
 * runs. recordData points to recordDataSize bytes of the record's data.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("82237326-8111-4F7C-BCF4-B5C1175564FE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GdiMetafileSink
{
    #region ID2D1GdiMetafileSink

    [PreserveSig]
    HRESULT ProcessRecord(
        uint recordType,
        IntPtr recordData,
        uint recordDataSize);
    #endregion ID2D1GdiMetafileSink

}
