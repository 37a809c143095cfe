// STAND-IN for the LanviRa (nearby file transfer) part of the SolleRa C++/CLI bridge
// (LanviRaBusinessCLRWrapper, LanviRaUICLRWrapper and their data): the native side finds nearby
// devices over Bluetooth and sends and receives files with them. Here no nearby device is ever
// found, so no task starts; the requests are taken and the discovery state is kept.
using System.Collections.Generic;

namespace SolleRa
{
    public enum DeviceTypeWrapper
    {
        kPhone,
        kPad,
        kPC,
        kIOSPhone,
        kIOSPad,
        kIOSPC
    }

    public enum TaskTypeWrapper
    {
        kNone,
        kSend,
        kReceive
    }

    public enum TaskStateWrapper
    {
        kNotStarted,
        kPending,
        kWaiting,
        kConnecting,
        kSending,
        kTransferring,
        kCompleted,
        kFailed,
        kCancelled,
        kRejected,
        kTimeout,
        kDeviceBusy,
        kConnectDeviceCancelled
    }

    public enum TaskFromTypeWrapper
    {
        DRAG,
        TaskFromTypeWrapper_Drop = DRAG
    }

    public enum LanviRaErrorWrapper
    {
        kBusinessBusy,
        kCreateWifiHostSpot,
        kCreateWifiHostSpotBusy,
        kExchangeKeys,
        kFileNameTooLong,
        kLoadOrCreateRequest,
        kOpenFile,
        kSocketError,
        kStartClient,
        kTakingShortcut,
        kTranferFailed,
        kUserRejected
    }

    public enum DialogTypeWrapper
    {
        kBusinessBusy,
        kFileNotExist,
        kMiracastSetting
    }

    public class BleDeviceInfoWrapper
    {
        public uint id;
        public string name;
        public DeviceTypeWrapper device_type;
        public int rssi;
        public bool discovered;
        public bool found_by_lyra_service;
        public bool found_by_lyra_broadcast;
        public bool busy_with_me;
        public DeviceReceivingStateWrapper receive_state;
        public DeviceSendingStateWrapper send_state;
    }

    public interface LanviRaUICLRWrapper
    {
        void OnDeviceAdded(BleDeviceInfoWrapper info);
        void OnDeviceRemoved(uint device_id);
        void OnDeviceUpdated(BleDeviceInfoWrapper info);
        void OnDeviceRssiChanged(ushort device_id, int rssi);
        void OnRefreshDeviceDiscoveryPage();
        void OnHWRadioStateChanged(bool on);
        void OnShowFromMenuWindow(string filename, uint filecount, bool folder);
        void OnTaskArrived(TaskInfoWrapper info, BleDeviceInfoWrapper deviceinfo);
        void OnTaskCreated(TaskInfoWrapper info);
        void OnTaskSucceeded(TaskInfoWrapper info);
        void OnChangeTaskReceivingStatus(bool recv);
        void OnNotStartedTaskRemoved(BleDeviceInfoWrapper device_info);
        void OnTaskFailed(uint device_id, ushort task_id, bool receive, LanviRaErrorWrapper error);
        void OnUpdateProgress(uint device_id, ushort task_id, ulong current_progress, ulong total_progress, uint remained_seconds);
        void OnUpdateTaskInfo(uint device_id, ushort task_id, uint file_count, string file_path);
        void OnUpdateCurTaskToBoundDevice(TaskInfoWrapper info, TaskStateWrapper state);
        void OnHideAllTips();
        void OnShowPopDialog(DialogTypeWrapper type, uint device_id);
        void OnTaskStateChanged(TaskStateWrapper state, TaskTypeWrapper type, ushort task_id, uint device_id);
    }

    public partial class LanviRaBusinessCLRWrapper
    {
        /// <summary>The discovery status that means "open to nearby devices".</summary>
        public const int DiscoveryOpen = 2;

        private static readonly LanviRaBusinessCLRWrapper _instance = new();

        public static LanviRaBusinessCLRWrapper GetInstance() => _instance;

        public void SetLanviRaUICLRWrapperPtr(LanviRaUICLRWrapper ui)
        {
        }

        /// <summary>Discovery is off until the host switches it on; nothing here does.</summary>
        public int GetDeviceDiscoveryStatus() => _settingPageDiscovery ? (_controlCenterDiscovery ? DiscoveryOpen : 1) : 0;

        public void HandleCreateSendTask(uint device_id, List<string> file_paths, string folder, TaskFromTypeWrapper from)
        {
        }

        public void HandleCreateSendTaskFromMenu(uint device_id)
        {
        }

        public void HandleCancelTask(uint device_id, ushort task_id, bool all)
        {
        }

        public void HandleCancelAllTaskOfAllDevice()
        {
        }

        public void HandleReceiveTask(ushort task_id, uint device_id, uint file_count, string nounce, string channel)
        {
        }

        public void HandleRejectTask(ushort task_id, uint device_id)
        {
        }

        public void HandleDownloadFileExplorer()
        {
        }

        public void HandleOpenMiracastExplorer()
        {
        }

        public void HandleExecuteFile()
        {
        }
    }
}
