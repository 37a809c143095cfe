// Stand-in for PcCSharpIPC's data protocol: the clipboard items and enums that PcControlCenter sends to PcClipboard.exe.
using System.Collections.Generic;

namespace PcCSharpIPC.IPCDataProtocol
{
    /// <summary>
    /// Device kind an item was copied on; 0 computer, 1 pad, 2 phone as the telemetry of PcControlCenter counts them.
    /// </summary>
    public enum ClipboardSyncDataSource
    {
        Computer,
        Pad,
        MobilPhone,
        Tv,
    }

    public enum CopySource
    {
        NO_TYPE,
        Local,
        Remote,
    }

    public enum ThumbnailDataType
    {
        ImageData,
        TextData,
        HtmlText,
        FileData,
    }

    /// <summary>
    /// Result of a copy or paste request; PcControlCenter maps its native enum to this one by member name.
    /// </summary>
    public enum ClipboradSyncErrorType
    {
        CLIPBOARD_SYNC_ERR_SUCCESS,
        CLIPBOARD_SYNC_ERR_FILE_NOT_FOUND,
        CLIPBOARD_SYNC_ERR_COPY_PASTE_IN_SAME_DEVICE,
    }

    /// <summary>
    /// One part of a clipboard item: a file name, or text / base64 thumbnail in TransferData.
    /// </summary>
    public class ClipboardThumbnailData
    {
        public ThumbnailDataType DataType { get; set; }

        public string FileName { get; set; }

        public ulong DataSize { get; set; }

        public string TransferData { get; set; }

        public bool IsCompleteData { get; set; }
    }

    /// <summary>
    /// One clipboard history item, as shown in the clipboard window.
    /// </summary>
    public class ThumbnailData
    {
        public int SeqId { get; set; }

        public string DeviceId { get; set; }

        public ClipboardSyncDataSource Type { get; set; }

        public string DeviceName { get; set; }

        public CopySource Source { get; set; }

        public List<ClipboardThumbnailData> ThumbnailDataList { get; set; }
    }
}
