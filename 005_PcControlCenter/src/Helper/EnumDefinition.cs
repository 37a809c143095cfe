/*
 * Defines the shared enumerations for pages, device lists, transfer tasks, notifications, dialogs
 * and dialog buttons, plus one string-pair struct. They are nested in one class, so each is
 * written as EnumDefinition.Name. Enums without explicit values number their members from 0 in
 * declaration order. That makes the first member the default of a field of that type, and
 * inserting or moving a member renumbers every member after it. Other enums pin each number
 * explicitly, which keeps them stable under reordering. DataPackageOperation and the [Flags]
 * EarphoneSupport use powers of two so that their members can be OR-ed together.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace PcControlCenter.Helper
{
    /// <summary>
    /// Acts only as a container with no members of its own, and every type below is reached through
    /// it, for example EnumDefinition.TaskStatus.Done.
    /// </summary>
    public class EnumDefinition
    {

        /// <summary>
        /// Blank is 0, so a SubViewType field that was never assigned reads as Blank rather than
        /// MainPage.
        /// </summary>
        public enum SubViewType
        {
            Blank,
            MainPage,
            MiracastDeviceList,
            LanviRaDeviceList,
            SmartshareDesktopDeviceList,
            HotSpotDeviceList,
            KeyboardMouseShareDeviceList,
            CameraDeviceList,

            DeviceCenter,
            DeviceOperationView,

            NoiseSuppression,
        };

        /// <summary>
        /// None comes first, so an unassigned cluster type is 0 and names no list. Most For...
        /// members share a name stem with a device-list sub view, but casting between the two enums
        /// by number does not line them up: ForMiracast is 1 while MiracastDeviceList is 2.
        /// </summary>
        public enum DeviceListClusterType
        {
            None,
            ForMiracast,
            ForLanviRa,
            ForSmartshareDesktop,
            ForHotSpot,
            ForKeyboardMouseShare,
            ForPadShareEdgeTrigger,
            ForCameraSynthetic,
        }

        /// <summary>
        /// The numbers 0, 1, 2 and 4 are the same as those of the platform's DataPackageOperation
        /// and are distinct bits, so Copy | Move is 3 even though this enum carries no [Flags]
        /// attribute. Because of that, ToString on 3 prints the number instead of member names.
        /// </summary>
        public enum DataPackageOperation
        {
            None = 0,
            Copy = 1,
            Move = 2,
            Link = 4,
        }

        public enum Source
        {
            ControlCenter,
            Client,
        };

        /// <summary>
        /// Members are numbered by position from Miracast = 0, so an integer kept for one of them
        /// would point at a different function if a member were inserted before it.
        /// </summary>
        public enum FunctionType
        {
            Miracast,
            LanviRa,
            SmartShareDesktop,
            HotSpotShare,
            KeyboardMouseShare,
            SystemOptimization,
            XiaoaiApp,
            PortraitCenter,
            NoiseReduction,
            SubtitleTranscription,
            Calc,
            Notebook,
            ScreenShot,
            TaskManager,
            Clipboard,
            BratelixAISearch
        };

        public enum TabName
        {
            DeviceInteraction,
            MiTransfer,
            MiPod,
            Miracast,
            DropFromMenu,
        };

        /// <summary>
        /// Messages of a device page to its send task; cancelling names no single task (0), as with "all".
        /// </summary>
        public enum MiDevicePageMessageType
        {
            Message_Cancel,
        };

        public enum CurPageType
        {
            MainPage,
            TaskListPage,
            AllTaskListPage,
        }

        public enum DialogType
        {
            DisconnectedAdvanced,
            MiracastSet,
        }

        public enum LanviraTaskListType
        {
            SingleDevice,
            AllDevice
        };

        public enum LanviRaPopDialogType
        {
            CancelTask,
            CancelAllTask,
            DisconnectAdvanced, // Also Miracast
            MiracastSet,
            CancelAllDevieAllTask,
            CancelReceiveTask,
            StopFileTransfer
        };

        public enum LanviRaPopWndType
        {
            Short,
            Medium,
            Height,
        }

        public enum ErrorNotify
        {
            kFilePathNotExist,
        };

        /// <summary>
        /// kOnline is 0, so a WorkMode that was never set reads as online.
        /// </summary>
        public enum WorkMode
        {
            kOnline,
            kOffline,
        }

        /// <summary>
        /// kNone is last (2), so default(TaskType) is kSend, not kNone, and a field meant to start
        /// as no task has to be set to kNone explicitly.
        /// </summary>
        public enum TaskType
        {
            kSend,
            kReceive,
            kNone,
        }

        public enum LanviRaFromMenuPageStatus
        {
            DeviceSearching,
            DeviceList,
            WifiClosed,
            BluetoothClosed,
        }

        public enum LanviRaSettintPageStatus
        {
            ReceiveOff,
            OnlySameAccountDevice,
            EveryOne
        }

        public enum PageState
        {
            None,
            WiFi,
            Bluetooth,
            WiFiAndBluetooth,
            WiFiOrBluetooth,
            NoDevices,
            Service,
        }

        public enum LanviRaFromControlCenterPageStatus
        {
            DeviceSearching,
            DeviceList,
            WifiClosed,
        }

        /// <summary>
        /// Has the same first two numbers as TaskType (kSend 0, kReceive 1) but no kNone, so a
        /// TaskType of kNone (2) cast to this type has no member name.
        /// </summary>
        public enum CurrentTaskType
        {
            kSend,
            kReceive,
        }

        public enum FindDevice
        {
            FindOtherDevice,
            UnFindOtherDevice,
        }

        /// <summary>
        /// Shares many names with TaskStatus, but only Normal through Connected (0 to 4) carry the
        /// same numbers. After that the two diverge, for example Rejected is 11 here and 8 in
        /// TaskStatus, so convert between them by name and not by casting.
        /// </summary>
        public enum DropDeviceStatus
        {
            Normal,
            Prepare,
            Waiting,
            Connecting,
            Connected,
            ReceivedSuccess,
            SendSuccess,
            ReceivedFailed,
            SendFailed,
            SendCanceled,
            ReceiveCanceled,
            Rejected,
            DeviceBussy,
            Other,
            Abnormal,
            Declined,
            Disscovery,
            TimeOut,
            XmDeviceNotInstall,
            Unsafe,
            Compel,
        }

        public enum PopupSource
        {
            Unknown,
            FromMainPage,
            FromListPage,
            FromAllTaskListPage
        }

        public enum DropDeviceType
        {
            kPC,
            kPad,
            kPhone,
            kApplePC,
            kApplePad,
            kApplePhone,
        }

        /// <summary>
        /// The numbers 0, 2, 3, 10 and 11 are explicit and not contiguous, so casting any other
        /// integer, such as 1, yields an unnamed value. The [Description] text is a display label
        /// read through reflection on the member's DescriptionAttribute and has no effect on the
        /// number.
        /// </summary>
        public enum PerformanceMode {
            [Description("静谧模式")]
            Quiet = 0,
            [Description("极速模式")]
            Extreme = 2,
            [Description("狂暴模式")]
            Fierce = 3,
            [Description("智能模式")]
            Smart = 10,
            [Description("省电模式")]
            PowerSave = 11,
        }

        /// <summary>
        /// Every member is numbered explicitly from 0 to 35 with no gaps, so members can be
        /// reordered without changing values, and a new member needs the next unused number. The
        /// compiler accepts two members with the same number and would then treat them as equal.
        /// </summary>
        public enum NotifyContentType
        {
            UnknownType = 0,

            TASK_CREATED_S = 1,   //created the task for sending
            SENDED_FILE_S = 2,   //send the file to another device
            REJECT_FILE_S = 3,    //the receiver reject the file you sendered
            FILE_CHANGED_S = 4,   //the file is changed when sending
            CANCELED_SEND_S = 5,  //cancel send the file
            DISK_FULL_S = 6,      //the disk is full that receiver using it's disk space to storage the files.

            RECEIVE_FILE_R = 7,   //the device receive files from others
            CANCELED_RECEIVE_R = 8, //cancel receive the file
            FILE_CHANGED_R = 9,   //the file is changed when receiver receive the file
            CANCELED_SEND_R = 10, //the sender cancale send the file
            DISI_FULL_R = 11,     //receiver's disk is full but need more space to store the file

            /* common notify */
            SEND_REQUIRE_R = 12, 
            RECEIVING_R = 13, //in the status of receiving
            CONNECTION_CREATING = 14, //p2p connection creating, for the request of sending
            TRANSFER_ERROR = 15,
            NETWORK_ERROR = 16,
            TIME_OUT = 17,
            OPEN_FILE_ERROR = 18,

            BLE_ERROR = 19,
            CHANNEL_OCCUPIED = 20,
            FILE_NAME_TOO_LONG = 21,
            FILE_NOT_EXIST = 22,
            FILE_PATH_NOT_EXIT = 23,
            VERSION_UPDATE_NOTIFY = 24,
            GUIDE_BASE_CONNECT = 25,
            OTHER_BUSINESS_BUSY = 26,
            CONNECTDEVICE_BUSY = 27,

            NFC_RECEIVING_R = 28, //接收者在接收中
            NFC_CANCELED_RECEIVE_R = 29, //取消接收
            NFC_TRANSFER_ERROR = 30, //传输失败
            NFC_RECEIVE_FILE_R = 31, //传输成功
            DEVICE_OFFLINE = 32, //设备脱机
            TASK_Fail = 33, //任务失败
            CONNECT_DEVICE_WLAN_ERROR = 34, //连接设备wlan错误
            LYRA_WIFI_TRANS_BREAK = 35, //Lyra的wifi断开了

        }

        /***
        * TaskStatus define 
        * Normal = 0, //default value
        * Prepare = 1,
        * Waiting = 2,
        * connecting = 3,
        * Connected = 4,
        * Failed = 5,
        * Done = 6,
        * Canceled = 7,
        * Rejected = 8,
        * ConnectDeviceBussy = 9,
        * OtherDeviceBussy = 10,
        * FileSending = 11,
        * FileReceiving = 12,
        * Other = 13,
        * */

        public enum TaskStatus
        {
            Normal = 0,
            Prepare = 1,
            Waiting = 2,
            Connecting = 3,
            Connected = 4,
            Failed = 5,
            Done = 6,
            Canceled = 7,
            Rejected = 8,
            ConnectDeviceBusy = 9,
            OtherDeviceBussy = 10,
            FileSending = 11, //文件传输中
            FileReceiving = 12, //文件接收中
            /// <summary>
            /// Other has no explicit value, so it takes one more than the member before it, and it
            /// stays 13 only while it sits directly after FileReceiving = 12.
            /// </summary>
            Other,
        }

        /// <summary>
        /// kGeneral is pinned to 0 and the rest follow by position, from kFileNameTooLong at 1 to
        /// kChannelOccupied at 7.
        /// </summary>
        public enum TaskFailedReason
        {
            kGeneral = 0,
            kFileNameTooLong,
            kFileChanged,
            kTimeout,
            kDiskFull,
            kNetworkError,
            kFileOpenFailed,
            kChannelOccupied,
        }

        /// <summary>
        /// Only 0 and 16 are named here, and DeviceSendingState uses the same two numbers. Any
        /// other integer cast to either type is valid C# but has no member name.
        /// </summary>
        public enum DeviceReceivingState
        {
            kReceivingIdle = 0,
            kReceiving = 16,
        }

        public enum DeviceSendingState
        {
            kSendingIdle = 0,
            kSending = 16,
        }

        /// <summary>
        /// Marked [Flags] with bit values 1, 2 and 4, so one value can hold several at once:
        /// Transparent | Anti is 3, and ToString gives "Transparent, Anti". Test a bit with a mask
        /// or HasFlag, noting that HasFlag(None) is true for every value because None is 0.
        /// </summary>
        [FlagsAttribute]
        public enum EarphoneSupport
        {
            None = 0,
            Transparent = 1,
            Anti = 2,
            kUnSupportedCnB = 4,
        }

        /// <summary>
        /// kUnConnect is 0 and thus the default, while Unknow is last at 5 and is not what an unset
        /// field holds.
        /// </summary>
        public enum EarphoneStatus
        {
            kUnConnect,
            kConnecting,
            kConnected,
            kSwitchSuccess,
            kConnectFailure,
            Unknow,
        }

        public enum ToastButtonStyle
        {
            kGrayBlackButton,
            kBlueWhiteButton,
            kRedWhilteButton,
        }

        /// <summary>
        /// None is pinned to 0, so Ringing is 1, Answered 2 and Hangup 3.
        /// </summary>
        public enum TelephoneStatus
        {
            None = 0,
            Ringing, // 0x: 响铃
            Answered, // 1x: 正在通话
            Hangup,
        }

        public enum SynergeyActionMode
        {
            Open = 0,
            Close = 1,
            Trigger = 2,
        }

        /// <summary>
        /// Numbered by position from 0: TeleSynergyType is 1 and LongContentType is 2, up to
        /// ConfirmType at 9. The inline note on LongContentType holds only while the two members
        /// above it stay in place.
        /// </summary>
        public enum NotifyToastType
        {
            CommonNotifyType = 0,
            TeleSynergyType,     // 通话协同
            LongContentType,   // contenttype = 2
            EarphoneType,      // 耳机悬浮球
            EarphonePopType,   // 耳机弹框
            HandoffInstallType,
            FirstCloseType,    //判断首次关闭提示
            FullContentType,  //title appname content
            DriveDetectionType, // 空驱检测
            ConfirmType,
        }

        public enum DeviceVisible
        {
            CanBeFind=0, //可被发现
            NotCanBeFind=1, //不可被发现
        };

        /// <summary>
        /// None is 0 and the rest follow by position: Gotit 1, Close 2, TimeOut 3, Yes 4, No 5.
        /// </summary>
        public enum DistFilePageEventType
        {
            None = 0,
            Gotit,
            Close,
            TimeOut,
            Yes,
            No
        };

        /// <summary>
        /// Numbered purely by position, starting with UNINIT_DIALOG_BTN_ID 0, MINIMIZE_BTN_ID 1 and
        /// CLOSE_BTN_ID 2. Inserting an ID anywhere but after QUICK_OPTION_CROSS_CLOSE renumbers
        /// every ID that follows it.
        /// </summary>
        public enum ERROR_DIALOG_BUTTON_ID
        {
            UNINIT_DIALOG_BTN_ID,
            MINIMIZE_BTN_ID,
            CLOSE_BTN_ID,
            SHUTDOWN_BTN_ID,

            SET_TO_IN_LOCK_BTN_ID,
            RESET_CPU_BTN_ID,

            UNLOCK_ALL_BTN_ID,
            LOCK_ALL_BTN_ID,
            RESET_ALL_BTN_ID,
            AI_SMOOTH_BTN_ID,

            UNLOCK_CPU_BTN_ID,
            LOCK_CPU_BTN_ID,

            UNLOCK_GPU_BTN_ID,
            LOCK_GPU_BTN_ID,
            RESET_GPU_BTN_ID,

            HISTORY_BTN_ID,
            UPDATE_BTN_ID,

            SET_TO_IN_LEISURE_BTN_ID,
            SET_TO_RUN_ID,
            SET_TO_IDEL_ID,

            BATTERY_SAFE_BTN_ID,
            BATTERY_KEEPING_BTN_ID,
            BATTERY_FIND_BTN_ID,
            BATTERY_MAX_CHARGE_LIMIT_ID,
            BATTERY_BALANCED_CHARGE_LIMIT_ID,
            DAILY_MODE_BTN_ID,
            REST_MODE_BTN_ID,
            GAME_MODE_BTN_ID,
            STUDY_MODE_BTN_ID,
            ENTRY_IMPORT_BTN_EDGE_IN_ID,
            ENTRY_IMPORT_BTN_CREATIVE_ID,
            ENTRY_IMPORT_BTN_TOUCH_EDGE_ID,
            PIN_TO_TASKBAR_BTN,

            OPT_LINK_OPEN_SECURTY,
            OPT_LINK_CLOSE_SECURTY,
            OPT_LINK_OPEN_ENCRYPT,
            OPT_LINK_CLOSE_ENCRYPT,

            OPT_PRIVACY_OPEN_SECURTY,
            OPT_PRIVACY_CLOSE_SECURTY,
            OPT_PRIVACY_OPEN_ENCRYPT,
            OPT_PRIVACY_CLOSE_ENCRYPT,

            OPT_BRIGHTNESS_OPEN,
            OPT_BRIGHTNESS_CLOSE,

            OPT_POWER_CPU_OPEN,
            OPT_POWER_CPU_CLOSE,

            EDGES_MODE_VSWITCH,
            EDGES_MODE_BUTTON,

            OPEN_RUBBER_SECURITY_MODE,
            CLOSE_RUBBER_SECURITY_MODE,
            OPEN_IFLYTEK,
            CLOSE_IFLYTEK,
            AUTOSTART,

            ENCRYPTION_CONFIRM_BTN,
            ENCRYPTION_CANCEL_BTN,

            FORCE_TO_ENCRYPTION_CONFIRM_BTN,
            FORCE_TO_ENCRYPTION_CLOSE_BTN,

            AUTOLOCK_OPEN,
            AUTOLOCK_CLOSE,

            CONTINUITY_IGNORE,
            CONTINUITY_OPEN,
            CONTINUITY_CLOSE,

            PALMEDGE_SWIPE,
            PALMEDGE_TOUCH,
            PALMEDGE_CLICK,
            PALMEDGE_LONGPRESS,

            OPEN_360_SECURTY,
            CLOSE_360_SECURTY,
            CANCEL_360_SECURTY,


            MIRACAST_SCREEN_CHANGE,

            EXPORT_RECORDS_BTN_ID,
            EXPORT_LOGS_BTN_ID,
            SAME_WIFI_BTN_ID,
            OPEN_SYNERGY_EDGE_BTN_ID,
            CLOSE_SYNERGY_EDGE_BTN_ID,
            CANCEL_SYNERGY_EDGE_BTN_ID,

            LANVIRA_OPEN,
            LANVIRA_CLOSE,
            LANVIRA_SAVEDIR_CHANGED,

            GLOBAL_SEARCH_OPEN,
            GLOBAL_SEARCH_CLOSE,

            AI_UPDATE_CLOSE,
            AI_UPDATE_UPDATE,
            AI_UPDATE_SKIP,
            AI_UPDATE_MAX,

            QUICK_OPTION_SHOW,
            QUICK_OPTION_REFRESH,
            QUICK_OPTION_RECOVER,
            QUICK_OPTION_HIDE,
            QUICK_OPTION_CROSS_OPEN,
            QUICK_OPTION_CROSS_CLOSE
        }

        /// <summary>
        /// kNone is 0 here, unlike TaskType where kNone is the last member.
        /// </summary>
        public enum TaskFromType
        {
            kNone,
            kDeviceDrag,
            kFileDrag,
            kAdd,
            kMenu
        }

        public enum HandoffDialogType
        {
            None,
            Normal,
            InstallYYB,
            Failed,
        }

        public enum NotifyServiceEventType
        {
            None,
            HandoffActivityCreate,
            HandoffActivityDestroy,
        }

        public enum NotifyStatusType {
            kDefaultType = 0,
            kHandoffActivityNotify = 1,
            kHandoffCopyFailed = 2,
            kHandoffMonitorFailed = 3,
            kHandoffCloudFailed = 4,
        }

        /// <summary>
        /// kHandoffNoError is 0, so a zero value reads as the no-error member, and the failure
        /// reasons are fixed at 1 through 11.
        /// </summary>
        public enum HandoffReasonType {
            kHandoffNoError = 0,
            kHandoffActivityDisable = 1,
            kHandoffCloudClientFailed = 2,
            kHandoffParamError = 3,
            kHandoffHandleError = 4,
            kHandoffResetClientError = 5,
            kHandoffVoucherPointNull = 6,
            kHandoffVoucherDecodeFailed = 7,
            kHandoffRequestError = 8,
            kHandoffAccountMissMatch = 9,
            kHandoffMonitorInitFailed = 10,
            kHandoffNoReceiveData = 11
        }

        public enum PopUpWindowType
        {
            UnKnownPopUpWindow,
            Earphone,
            LanviRa,
            NFCShare,
        }

        public enum DistFileToastID
        {
            AutoSort = 0,
            DisconnectP2P
        }

        /// <summary>
        /// Holds two strings in declaration order, and since C# structs default to sequential
        /// layout, pszName comes before pszSpec when the struct is marshalled.
        /// </summary>
        public struct _COMDLGFILTERSPEC
        {
            string pszName;
            string pszSpec;
        }
    }
}
