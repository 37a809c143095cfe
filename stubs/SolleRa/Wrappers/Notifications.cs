// STAND-IN for the notification parts of the SolleRa C++/CLI bridge (RelayMessageWrapper,
// NFCShareBusinessCLRWrapper, LowPowerNotificationBusinessCLRWrapper, DistFileBusinessCLRWrapper,
// FirewallWrapper, CLRHandoffWrapper and their UI callback interfaces): the native side raises
// these toasts from events of the user's other devices and of the PC. Here no other device
// exists, so none is raised; the answers the code sends are taken.
using System.Collections.Generic;

namespace SolleRa
{
    public enum CDeviceTypeWrapper2
    {
        EUnknown,
        EPhone,
        EPad
    }

    /// <summary>The feature that holds the link another feature asked for.</summary>
    public enum BusinessType
    {
        KBusinessOtherInterconnected,
        KBusinessDistFile,
        KBusinessShare,
        KBusinessHotspot,
        KBusinessPcClipBoard,
        KBusinessQuickDraw
    }

    public interface IRelayMessageWrapperUI
    {
        void OnCloseAllMsg();
        void OnShowClipBoardMsg(string msg_content, bool is_pad);
        void OnShowSmartClipBoardMsg(string msg_content, bool is_pad);
    }

    public interface NFCShareUICLRWrapper
    {
        void OnNFCShareArrived(int count, ushort device_id, string device_name);
        void OnNFCShareCanceled(ushort device_id, string device_name);
        void OnNFCShareFailed(ushort device_id, string device_name);
        void OnNFCShareProgressUpdated(ulong current_progress, ulong total_progress);
        void OnNFCShareStarted(int count, ushort device_id, string device_name, bool auto_start);
        void OnNFCShareSucceeded(ushort device_id, string device_name);
        void HandleCloseToReceiveWindow();
    }

    public interface LowPowerNotificationUICLRWrapper
    {
        void OnLowPowerNotificationArrived(string device_name, int level, int time);
        void OnPowerSavingModeActivated(string device_name);
        void OnLyraChannelDisconnected();
    }

    public interface DistFileUICLRWrapper
    {
        void OnShowToast(int id, string title, string content, CDeviceTypeWrapper2 type, string dev_id);
        void OnShowP2PConflictToast(string device_name, BusinessType business_type);
    }

    public interface IFirewallWrapperUI
    {
        void OnPromptRepair(bool show);
    }

    public interface CLRHandoffUIInterfaceUI
    {
        void ShowProgressWindow();
        void HideProgressWindow();
        void UpdateProgress(double transferred, double total);
        void OnPreemtFailed(int business_type, int reason);
        void OnScreenAppUpdate(string device_id, string app_name, string icon, bool show);
        void OnCloseAllMirror();
        void OnAppLocked(string app_id);
        void ShowInstallYYBWindow(string device_name, string app_name, bool need_install_yyb);
        void ShowInstallingWindow(string app_name, string icon);
        void UpdateInstallingProgress(double transferred, double total, double percent, string status);
        void CloseInstallingWindow();
    }

    public class RelayMessageWrapper
    {
        private static readonly RelayMessageWrapper _instance = new();

        public static RelayMessageWrapper GetInstance() => _instance;

        public void SetRelayMessageUI(IRelayMessageWrapperUI ui)
        {
        }

        public void HandleDisableClipBoardMsg()
        {
        }

        public void HandleOpenSmartClipBoard(string content)
        {
        }
    }

    public class NFCShareBusinessCLRWrapper
    {
        private static readonly NFCShareBusinessCLRWrapper _instance = new();

        public static NFCShareBusinessCLRWrapper GetInstance() => _instance;

        public void SetNFCShareUICLRWrapperPtr(NFCShareUICLRWrapper ui)
        {
        }

        public void HandleReceiveTouchFiles()
        {
        }

        public void HandleRejectTouchFiles()
        {
        }

        public void HandleCancelTouchFiles()
        {
        }
    }

    public class LowPowerNotificationBusinessCLRWrapper
    {
        private static readonly LowPowerNotificationBusinessCLRWrapper _instance = new();

        public static LowPowerNotificationBusinessCLRWrapper GetInstance() => _instance;

        public void SetLowPowerNotificationUICLRWrapperPtr(LowPowerNotificationUICLRWrapper ui)
        {
        }

        public void HandlePowerSavingMode(bool enable)
        {
        }

        public void HandleDisconnectChannel()
        {
        }
    }

    public class DistFileBusinessCLRWrapper
    {
        private static readonly DistFileBusinessCLRWrapper _instance = new();

        public static DistFileBusinessCLRWrapper GetInstance() => _instance;

        public void SetDistFileUICLRWrapperPtr(DistFileUICLRWrapper ui)
        {
        }

        public void HandleToastResponse(ushort id, ushort response, string dev_id)
        {
        }
    }

    public class FirewallWrapper
    {
        private static readonly FirewallWrapper _instance = new();
        private IFirewallWrapperUI _ui;

        public static FirewallWrapper GetInstance() => _instance;

        public void AddUI(IFirewallWrapperUI ui) => _ui = ui;

        /// <summary>The repair is taken; the prompt it answers is closed.</summary>
        public void HandleRepair() => _ui?.OnPromptRepair(false);
    }

    public partial class CLRHandoffWrapper
    {
        private static readonly CLRHandoffWrapper _instance = new();
        private CLRHandoffUIInterfaceUI _ui;

        public static CLRHandoffWrapper GetInstance() => _instance;

        public void SetUI(CLRHandoffUIInterfaceUI ui) => _ui = ui;

        /// <summary>No app store is reachable here, so a download ends at once with its window closed.</summary>
        public void DownloadApp(string app_name, bool install_yyb) => _ui?.CloseInstallingWindow();

        public void CancelDownloadApp() => _ui?.CloseInstallingWindow();

        public void PauseDownloadApp()
        {
        }

        public void ResumeDownloadApp()
        {
        }
    }
}
