// STAND-IN for SolleRa.EarphoneBusinessWrapper of the SolleRa C++/CLI bridge, its three UI
// callback interfaces and data: the native side talks to the paired earphones; here no earphone
// is ever found, a setting the code writes is kept and read back, and no earphone
// supports auto flow or a noise mode.
using System.Collections.Generic;

namespace SolleRa
{
    public enum FlowStatusWrapper
    {
        kConnecting,
        kSuccess,
        kFailure,
        kSwitchSuccess
    }

    public enum EarphoneMmaStateWrapper
    {
        kMmaDisconnected,
        kMmaConnected
    }

    /// <summary>An earphone as the native side reports it; handed to the UI by pointer.</summary>
    public struct EarphoneDeviceInfoWrapper
    {
        public int device_id;
        public int device_type;
        public string pod_name;
        public string discovery_anim;
        public ulong remote_address;
        public uint left_battery;
        public uint right_battery;
        public uint box_battery;
        public bool same_account_device;
    }

    /// <summary>The noise modes an earphone model offers.</summary>
    public struct EarphoneSupportWrapper
    {
        public bool enable_anti;
        public bool enable_transparent;
    }

    public interface IEarphoneDevicesWrapperUI
    {
        void OnConnectState(int local_id, ConnectStateWrapper connect_state);
        unsafe void OnDeviceAdded(EarphoneDeviceInfoWrapper* device_info);
        void OnDeviceRemove(int local_id);
        void OnEarphoneName(int local_id, string name);
        void OnMmaStatusChanged(int local_id, EarphoneMmaStateWrapper state);
        void OnAutoFlowAskWhetherConnect(int local_id, string pod_name, FlowReusltDetailsInfoWrapper info);
        void OnFlowStatusChanged(int local_id, string pod_name, FlowStatusWrapper flow_status, FlowReusltDetailsInfoWrapper info);
        void OnFlowPodDoubleConnectSwitchOff();
        void OnEarphoneControlChanged();
        void OnSameAccountDevice(int local_id, bool same_account_device);
    }

    public interface IEarphoneInfoWrapperUI
    {
        void OnEarphoneName(int local_id, string name);
        void OnDevicePageClose(int local_id);
        void OnEarphoneBoxBattery(int local_id, uint battery_level);
        void OnEarphoneBoxCharging(int local_id, bool charging);
        void OnEarphoneLeftBattery(int local_id, uint battery_level);
        void OnEarphoneLeftCharging(int local_id, bool charging);
        void OnEarphoneMode(int local_id, EarphoneModeWrapper mod);
        void OnEarphoneRightBattery(int local_id, uint battery_level);
        void OnEarphoneRightCharging(int local_id, bool charging);
        void OnEarphoneWearError(int local_id, EarphoneError error_code);
    }

    public interface IEarphonePopupWrapperUI
    {
        void OnConnectState(int local_id, ConnectStateWrapper connect_state);
        void OnEarphoneName(int local_id, string name);
        void OnPopupClose(int local_id);
        void OnPopupReceived(int local_id, string name, bool same_account_device, string pic_path);
    }

    public partial class EarphoneBusinessWrapper
    {
        private static readonly EarphoneBusinessWrapper _instance = new();
        private readonly Dictionary<int, bool> _autoFlowEnabled = new();

        public static EarphoneBusinessWrapper GetInstance() => _instance;

        public bool IsSupportAutoFlowPod(int local_id) => false;

        public bool IsEnableAutoFlow(int local_id) => _autoFlowEnabled.TryGetValue(local_id, out bool enabled) && enabled;

        public void EnableAutoFlow(int local_id, bool enable) => _autoFlowEnabled[local_id] = enable;

        public void AddDevicesUI(IEarphoneDevicesWrapperUI ui)
        {
        }

        public void AddInfoUI(IEarphoneInfoWrapperUI ui)
        {
        }

        public void AddPopupUI(IEarphonePopupWrapperUI ui)
        {
        }

        public void Connect(int local_id)
        {
        }

        public void ReConnect(int local_id)
        {
        }

        public void ConnectAutoFlow(int local_id)
        {
        }

        public void SetTransMode(int local_id)
        {
        }

        public void SetReduceNoiseMod(int local_id)
        {
        }

        public void SetCloseMod(int local_id)
        {
        }

        /// <summary>No earphone model is known here, so none offers a noise mode.</summary>
        public EarphoneSupportWrapper GetPodSupport(int device_type) => new EarphoneSupportWrapper();

        /// <summary>The animation of an earphone in a connect state; none is known here.</summary>
        public string GetCurAnim(int local_id, ConnectStateWrapper state) => string.Empty;
    }
}
