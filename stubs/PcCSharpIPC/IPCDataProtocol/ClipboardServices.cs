// Stand-in for PcCSharpIPC's data protocol: the two service contracts carried over the clipboard pipe.
using System.Collections.Generic;

namespace PcCSharpIPC.IPCDataProtocol
{
    /// <summary>
    /// Served by PcControlCenter, called by the clipboard window.
    /// </summary>
    public interface IPcClipboardBusinessService
    {
        void HandleDeleteItem(int seqId, string deviceId);

        void HandleShowClipboardList(bool open);

        void HandleStartCopy(int seq_id, string device_id);

        void HandleStartPaste(int seq_id, string device_id, bool is_local_data);

        void HandleItemClick(string peerDeviceType, string dataContentType, string clickContent = null);

        void HandlePageLeave(string pasteList);

        void HandleOpenRemoteUrl(int seq_id, string device_id);

        void HandleOpenClientSettings();
    }

    /// <summary>
    /// Served by the clipboard window, called by PcControlCenter.
    /// </summary>
    public interface IPcClipboardUIService
    {
        void OnShowClipboardWindow();

        void OnThumbnailDataList(List<ThumbnailData> list);

        void OnPasting();

        void OnCloseSyncDialog();

        void OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorType err_type);

        void OnVisibleChanged(bool visible);
    }
}
