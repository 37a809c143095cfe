// STAND-IN for the cross-device clipboard part of the SolleRa C++/CLI bridge
// (ClrClipboardSyncWrapper, ClrClipboardSyncWrapperUI and their data): the native side keeps the
// clipboard history of the user's devices and copies items between them. Here the history is
// empty: asking for it answers an empty list, and a copy or paste of an item answers "not found".
using System.Collections.Generic;
using PcCSharpIPC.IPCDataProtocol;

namespace SolleRa
{
    public enum PopUpDialogTypeWrapper
    {
        POP_UP_DIALOG_TYPE_COPY_TO_LOCAL,
        POP_UP_DIALOG_TYPE_CONFLICT
    }

    public enum ClipboardSyncDataSourceWrapper
    {
        CLIPBOARD_SYNC_SOURCE_PC,
        CLIPBOARD_SYNC_SOURCE_PAD,
        CLIPBOARD_SYNC_SOURCE_PHONE
    }

    /// <summary>Converted to PcCSharpIPC's ClipboradSyncErrorType by member name.</summary>
    public enum ClipboradSyncErrorTypeWrapper
    {
        CLIPBOARD_SYNC_ERR_SUCCESS,
        CLIPBOARD_SYNC_ERR_FILE_NOT_FOUND,
        CLIPBOARD_SYNC_ERR_COPY_PASTE_IN_SAME_DEVICE
    }

    public class ClipboardThumbnailDataWrapper
    {
        public ThumbnailDataType data_type;
        public ulong dataSize;
        public string fileName;
        public string transferData;
        public bool isCompleteData;
    }

    public class ThumbnailDataToUIWrapper
    {
        public int seq_id;
        public string device_id;
        public string device_name;
        public ClipboardSyncDataSource type;
        public CopySource source;
        public List<ClipboardThumbnailDataWrapper> thumbnail_data = new();
    }

    public class ClipboardDeletePairWrapper
    {
        public int seq_id;
        public string device_id;
    }

    public interface ClrClipboardSyncWrapperUI
    {
        void OnCloseClipboardSyncDialog(PopUpDialogTypeWrapper type);
        void OnPopUpClipboardSyncDialog(PopUpDialogTypeWrapper type, string device_name, ClipboardSyncDataSourceWrapper source, bool text_show);
        void OnTransferProgress(ulong total_len, ulong transferred_len, bool text_show);
        void OnThumbnailDataList(List<ThumbnailDataToUIWrapper> list);
        void OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorTypeWrapper err_type);
        void OnShowClipboardWindow();
    }

    public partial class ClrClipboardSyncWrapper
    {
        private static readonly ClrClipboardSyncWrapper _instance = new();
        private readonly UIRegistry<ClrClipboardSyncWrapperUI> _uis = new();

        public static ClrClipboardSyncWrapper GetInstance() => _instance;

        public void AddUI(ClrClipboardSyncWrapperUI ui) => _uis.Add(ui);

        /// <summary>The clipboard-sync setting; it is on unless the settings turn it off.</summary>
        public bool HandleGetClipBoardSyncSwitch() => _clipBoardSyncSwitch;

        /// <summary>Opening the list answers with the (empty) history.</summary>
        public void HandleShowClipboardList(bool open)
        {
            if (open)
            {
                _uis.Raise(ui => ui.OnThumbnailDataList(new List<ThumbnailDataToUIWrapper>()));
            }
        }

        public void HandleStartCopy(int seq_id, string device_id) => AnswerNotFound(seq_id, device_id);

        public void HandleStartPaste(int seq_id, string device_id) => AnswerNotFound(seq_id, device_id);

        public void HandleOpenRemoteUrl(int seq_id, string device_id) => AnswerNotFound(seq_id, device_id);

        public void HandleDeleteList(List<ClipboardDeletePairWrapper> delete_list)
        {
        }

        public void HandleCancelPaste()
        {
        }

        private void AnswerNotFound(int seq_id, string device_id) =>
            _uis.Raise(ui => ui.OnClipboardSyncRequestResult(seq_id, device_id, ClipboradSyncErrorTypeWrapper.CLIPBOARD_SYNC_ERR_FILE_NOT_FOUND));
    }
}
