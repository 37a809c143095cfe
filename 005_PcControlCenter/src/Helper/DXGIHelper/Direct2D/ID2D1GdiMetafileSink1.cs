/*
 * Extends the record callback with a flags argument. The three-argument ProcessRecord fills the
 * inherited slot and the four-argument one follows it, so an implementing class supplies both.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("fd0ecb6b-91e6-411e-8655-395e760f91b4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GdiMetafileSink1 :
    ID2D1GdiMetafileSink
{
    #region ID2D1GdiMetafileSink
    [PreserveSig]
    HRESULT  ProcessRecord(
        uint recordType,
        IntPtr recordData,
        uint recordDataSize);
    #endregion
    [PreserveSig]
    new HRESULT  ProcessRecord(
        uint recordType,
        IntPtr recordData,
        uint recordDataSize,
        uint flags);
}
