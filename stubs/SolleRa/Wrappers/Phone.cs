// STAND-IN for the phone parts of the SolleRa C++/CLI bridge (CLRDesktopManagerWrapper,
// NetCollabBusinessCLRWrapper, DeviceInfoBusinessCLRWrapper, AudioShareBusinessCLRWrapper and
// their UI callback interfaces): the native side mirrors the phone's screen, shares its hotspot
// and reads its battery. Here no phone is ever found: a mirror request is answered as closed,
// a hotspot request as failed, and the settings the code passes are kept.
using System.Collections.Generic;

namespace SolleRa
{
    public enum ScreenShareStatesWrapper
    {
        CLOSED,
        OPENING,
        OPENED
    }

    public enum MirrorOpenSourceWrapper
    {
        eMOS_ConnPanel,
        FROM_PC,
        FROM_PHONE,
        kControlCenter,
        kAiCall
    }

    public enum RunPinAppTipsTypeWrapper
    {
        AlreadyExist,
        DeviceHasConnected,
        DeviceNotFind,
        NotSameAccount
    }

    public enum PhoneAutoConnWrapper
    {
        NetCollabAutoConnUnknown,
        NetCollabAutoConn,
        NetCollabNotAutoConn,
        kAuto = NetCollabAutoConn,
        MANUAL = NetCollabNotAutoConn
    }

    public enum ConnModeWrapper
    {
        NetCollabConnModeAsk
    }

    public enum NetCollabStatusWrapper
    {
        NetCollabStatusEnabling,
        NetCollabStatusEnabled,
        NetCollabStatusEnablingError,
        NetCollabChannelConnected,
        NetCollabChannelDisconnected,
        NetCollabPasswordGot,
        NetCollabEnableSucc
    }

    public enum NetCollabErrorWrapper
    {
        kNetCollabBluetoothError,
        kNetCollabConnectTimeOut,
        kNetCollabDisconnectFailed,
        kNetCollabMediaCreateError,
        kNetCollabNoAvailableMedia,
        kNetCollabOccupyFailed,
        kNetCollabPasswordFailed,
        kNetCollabRpcLost,
        kNetCollabServiceConnectedFailed,
        kNetCollabSoftApError,
        kNetCollabSwitchFailed,
        kNetCollabVersionUnsupported,
        kNetCollabWifiFailed,
        NetCollabErrorAPWorkaroundForPhoneAp
    }

    public enum NetCollab_ToastWrapper
    {
        NetCollabToastConnectFailed,
        NetCollabToastPhoneConnectSucc,
        NetCollab_ToastAPDeviceBusy,
        NetCollab_ToastChannelThroughputLimited,
        NetCollab_ToastSetAutoConnectCar,
        NetCollab_ToastSwitchPhoneAP
    }

    public class NetCollab_DeviceWrapper
    {
        public string dev_id;
        public string name;
        public PhoneAutoConnWrapper phone_auto_conn;
    }

    public class ActiveAppInfoWrapper
    {
    }

    public interface CLRDesktopManagerUIInterfaceUI
    {
        void OnDeviceScreenShareOpened(ScreenShareStatesWrapper state, string device_id);
        void OnShowRemoteSwitchOffWindow();
        void OnPhoneAppUninstalled();
        void OnMaxScreenWarning();
        void OnUnSupportScreenShare();
        void OnScreenShareConflict();
        void OnScreenSharePermission(string device_name);
        void OnShowPhoneSettingClosedTip();
        void OnShowAPUsedWindow();
        void OnShowRunPinAppTips(RunPinAppTipsTypeWrapper type);
    }

    public interface NetCollabUICLRWrapper
    {
        void OnDeviceAdd(NetCollab_DeviceWrapper device);
        void OnDeviceRemove(string dev_id);
        void OnAutoConnectCarChanged(bool auto_connected);
        void OnDeviceUpdate(NetCollab_DeviceWrapper device);
        void OnNetCollabStatus(string dev_id, NetCollabStatusWrapper status, NetCollabErrorWrapper error, string error_string);
        void OnInitiateConnect(string dev_id);
        void OnTerminateConnect(bool set_time);
        void OnToast(NetCollab_ToastWrapper toast, CDeviceTypeWrapper type, string data);
        void OnToast(NetCollab_ToastWrapper toast);
    }

    public interface DeviceInfoUICLRWrapper
    {
        void OnGetDeviceInfoResult(DeviceInfoWrapper info);
        void OnDisplayDeviceModelImage(string miui_image_path);
        void OnGetPhoneBatteryLevelResult(byte battery_level, byte power_status, string idhash);
        void OnCurrentDeviceInfo(DeviceInfoWrapper info);
        void OnPhoneLockStateChange(bool locked);
        void OnGetPhoneInfoResult(string phone_name);
        void OnUpdateActiveApp(ActiveAppInfoWrapper info);
        void OnShowNFCUsage(string device_id, bool show);
        void OnUpdateBatteryLevel();
    }

    public interface AudioShareUICLRWrapper
    {
        void OnShowAudioMsg(string name);
        void OnCloseAudioMsg();
    }

    public partial class CLRDesktopManagerWrapper
    {
        private static readonly CLRDesktopManagerWrapper _instance = new();
        private readonly UIRegistry<CLRDesktopManagerUIInterfaceUI> _uis = new();

        public static CLRDesktopManagerWrapper GetInstance() => _instance;

        public void AddUI(CLRDesktopManagerUIInterfaceUI ui) => _uis.Add(ui);

        /// <summary>No phone is found here, so the mirror is reported closed for that id.</summary>
        public void OpenScreenShare(string device_id, MirrorOpenSourceWrapper source) =>
            _uis.Raise(ui => ui.OnDeviceScreenShareOpened(ScreenShareStatesWrapper.CLOSED, device_id));

        public void CloseScreenShare(string device_id) =>
            _uis.Raise(ui => ui.OnDeviceScreenShareOpened(ScreenShareStatesWrapper.CLOSED, device_id));

        public void SetScreenShareParamter(string source, string device_count)
        {
        }

        /// <summary>The model of the mirrored phone; none is mirrored here.</summary>
        public string GetPeerDeviceModel() => string.Empty;
    }

    public partial class NetCollabBusinessCLRWrapper
    {
        private static readonly NetCollabBusinessCLRWrapper _instance = new();
        private readonly UIRegistry<NetCollabUICLRWrapper> _uis = new();

        public static NetCollabBusinessCLRWrapper GetInstance() => _instance;

        private bool _autoConnectCar;

        public void AddUI(NetCollabUICLRWrapper ui) => _uis.Add(ui);

        /// <summary>No phone is found here, so the hotspot request fails for that id.</summary>
        public void HandleConnect(string dev_id, PhoneAutoConnWrapper auto_conn, ConnModeWrapper mode = ConnModeWrapper.NetCollabConnModeAsk) =>
            _uis.Raise(ui => ui.OnNetCollabStatus(dev_id, NetCollabStatusWrapper.NetCollabStatusEnablingError,
                NetCollabErrorWrapper.kNetCollabConnectTimeOut, string.Empty));

        public void HandleDisconnect(string dev_id)
        {
        }

        public void HandleSetAutoConnectCar(bool auto_connect) => _autoConnectCar = auto_connect;

        public void HandleSetLastNetCollabTime()
        {
        }
    }

    public class DeviceInfoBusinessCLRWrapper
    {
        private static readonly DeviceInfoBusinessCLRWrapper _instance = new();

        public static DeviceInfoBusinessCLRWrapper GetInstance() => _instance;

        public void SetDeviceInfoUICLRWrapperPtr(DeviceInfoUICLRWrapper ui)
        {
        }

        /// <summary>No phone is found here, so no battery level arrives.</summary>
        public void HandleGetDeviceBatteryLevel(string idhash)
        {
        }
    }

    public class AudioShareBusinessCLRWrapper
    {
        private static readonly AudioShareBusinessCLRWrapper _instance = new();

        public static AudioShareBusinessCLRWrapper GetInstance() => _instance;

        public void SetAudioShareUICLRWrapperPtr(AudioShareUICLRWrapper ui)
        {
        }
    }
}
