// STAND-IN (continued) for the SolleRa bridge: the settings the settings page switches and reads
// back (pad casting and sharing, clipboard sync, handoff, notifications, earphones, car
// connection, file server, LanviRa discovery and download folder, the bridge's log and power-save
// mode). The native side stores them in the background service; here each is kept in memory as set.
using System;
using System.IO;

namespace SolleRa
{
    public partial class PadCoopWrapper
    {
        private readonly System.Collections.Generic.Dictionary<PadCoopStatusWrapper, PadDockerStatusWrapper> _dockerStatus = new();
        private readonly System.Collections.Generic.Dictionary<PadCoopStatusWrapper, bool> _usePcAudio = new();
        private bool _followPcResolution;

        public void HandleSetPadDockerStatus(PadCoopStatusWrapper status, PadDockerStatusWrapper docker) => _dockerStatus[status] = docker;

        public void HandleSetAudioSource(PadCoopStatusWrapper status, bool use_pc_audio) => _usePcAudio[status] = use_pc_audio;

        public bool HandleSetPadResolution(bool follow_pc)
        {
            _followPcResolution = follow_pc;
            return true;
        }
    }

    public partial class PadShareWrapper
    {
        private PadPositionWrapper _monitorPosition = PadPositionWrapper.kRight;

        public void HandleSetPadShareMonitorPosition(PadPositionWrapper position) => _monitorPosition = position;
    }

    public partial class MouseTriggerPadShareWrapper
    {
        private bool _settingsMouseTrigger;

        public void HandleSettingsMouseTrigger(bool enable) => _settingsMouseTrigger = enable;

        public bool HandleGetSettingsMouseTrigger() => _settingsMouseTrigger;
    }

    public partial class ClrClipboardSyncWrapper
    {
        private bool _clipBoardSyncSwitch = true;

        public void HandleSetClipBoardSyncSwitch(bool enable) => _clipBoardSyncSwitch = enable;
    }

    public partial class CLRHandoffWrapper
    {
        private bool _handoffSwitch;

        public void HandoffSwitchStatus(bool enable) => _handoffSwitch = enable;

        public bool HandoffSwitchStatus() => _handoffSwitch;
    }

    public class AppSettingWrapper
    {
        private static readonly AppSettingWrapper _instance = new();
        private bool _showNotification = true;

        public static AppSettingWrapper GetInstance() => _instance;

        public void HandleSetShowNotification(bool show) => _showNotification = show;

        public bool HandleGetShowNotification() => _showNotification;
    }

    public partial class EarphoneBusinessWrapper
    {
        private bool _twsSwitch;

        public void HandleEnableTWS(bool enable) => _twsSwitch = enable;

        public bool GetTWSSwitch() => _twsSwitch;

        /// <summary>Whether the page should ask for earphone connection to be switched on.</summary>
        public bool IsShowTip2TWSOn() => !_twsSwitch;
    }

    public partial class NetCollabBusinessCLRWrapper
    {
        public bool HandleGetAutoConnectCar() => _autoConnectCar;
    }

    public class DistFileServerCLRWrapper
    {
        private static readonly DistFileServerCLRWrapper _instance = new();

        public static DistFileServerCLRWrapper GetInstance() => _instance;

        public void HandleEnable(bool enable)
        {
        }
    }

    /// <summary>The system's notifications for this app: taken to be on until a repair is asked, which leaves them on.</summary>
    public class SysNotificationWrapper
    {
        private static readonly SysNotificationWrapper _instance = new();
        private bool _enabled = true;

        public static SysNotificationWrapper GetInstance() => _instance;

        public bool HandleGetNotificationStatus() => _enabled;

        public void HandleRepairNotification() => _enabled = true;
    }

    public partial class LanviRaBusinessCLRWrapper
    {
        private bool _settingPageDiscovery;
        private bool _controlCenterDiscovery;
        private string _downloadFolder;

        /// <summary>Discovery as switched from the settings page and from the control center (2 when both are on).</summary>
        public void HandleSwitchDeviceDiscoveryStatus(bool control_center_status, bool setting_page_status)
        {
            _controlCenterDiscovery = control_center_status;
            _settingPageDiscovery = setting_page_status;
        }

        public void HandleSetDownloadFolder(string folder) => _downloadFolder = folder;

        /// <summary>The folder set, else the user's Downloads folder.</summary>
        public string GetDownloadFolder() => _downloadFolder
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");

        /// <summary>The name this PC shows to other devices.</summary>
        public string GetDeviceName() => Environment.MachineName;
    }

    public partial class MiSmartShareWrapper
    {
        public void InitLog()
        {
        }

        public void HandleSetPowerSaveMode(bool enable)
        {
        }

        /// <summary>Stops the bridge's runtime after the privacy consent is withdrawn.</summary>
        public bool HandleMiContDisableRuntime()
        {
            return true;
        }
    }
}
