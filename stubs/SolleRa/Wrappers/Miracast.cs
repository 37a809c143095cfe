// STAND-IN for the Miracast part of the SolleRa C++/CLI bridge (MiracastWrapper, IMiracastWrapperUI
// and their data): the native side finds TVs and casts the screen to them; here no TV is ever
// found, so a cast request is answered as failed for that id, and no window list is offered.
using System;
using System.Collections.Generic;

namespace SolleRa
{
    /// <summary>A TV as the native side reports it; handed to the UI by pointer.</summary>
    public struct TVDeviceInfoWrapper
    {
        public string id_hash;
        public string name;
        public string ip;
        public string wifi_mac;
        public string device_model_name;
        public bool recent_device_flag;
        public uint lyra_dscv_type;
        public MiracastModeWrapper current_mode;
    }

    /// <summary>A window offered for window-mode casting, with its BGRA thumbnail.</summary>
    public class WindowCaptureInfoWrapper
    {
        public IntPtr hwnd;
        public string window_path;
        public string window_title;
        public IntPtr window_thumbnail;
        public int width;
        public int height;
    }

    /// <summary>The answer to "stop the running file transfer to cast?".</summary>
    public delegate void ProcessingCallback(bool confirm);

    public interface IMiracastWrapperUI
    {
        void OnCanceled(string idhash);
        void OnConnecting(string idhash);
        unsafe void OnDeviceAdded(TVDeviceInfoWrapper* device_info);
        void OnDeviceCleared();
        unsafe void OnDeviceChange(string old_idhash, TVDeviceInfoWrapper* device_info);
        unsafe void OnDeviceConnected(TVDeviceInfoWrapper* device_info, MiracastModeWrapper mode);
        void OnDeviceDisconnected(string idhash, bool normally);
        void OnDeviceNameUpdate(string idhash, string device_name);
        void OnDeviceRemoved(string idhash);
        void OnDevicesGetResult(IEnumerable<TVDeviceInfoWrapper> device_list);
        void OnFailed(string idhash, MiracastFailedReasonWrapper reason);
        void OnMafSvrError(bool is_maf_running);
        void OnLanviRaProcessing(ProcessingCallback operation);
        void OnRejected(string idhash);
        void OnSwitchModeResult(string idhash, MiracastModeWrapper mode);
        void OnVerify(string idhash);
        void OnVerifyResult(string idhash, MiracastVerifyResultWrapper res);
        void OnWifiBtNotOpen(bool is_open);
        void OnMonitorPositionChanage(MonitorPositionWrapper pos);
        void OnUpdateWindowThumbnails(IEnumerable<WindowCaptureInfoWrapper> window_infos);
        void OnHideSelectWindow(string idhash);
        void OnShowMiracastList();
        void OnFirstPictureEvent(bool is_switchmode);
        void OnUpdateDeviceDscvType(string idhash, uint dscv_type);
        void OnUpdateDeviceModelName(string idhash, string model_name);
    }

    public class MiracastWrapper
    {
        private static readonly MiracastWrapper _instance = new();
        private IMiracastWrapperUI _ui;

        public static MiracastWrapper GetInstance() => _instance;

        public void SetUI(IMiracastWrapperUI ui) => _ui = ui;

        /// <summary>No TV is known here, so the start is answered as failed for that id.</summary>
        public void HandleStartMiracast(string idhash, MiracastModeWrapper mode, IntPtr hwnd)
            => _ui?.OnFailed(idhash, MiracastFailedReasonWrapper.kFail);

        public void HandleSwitchMode(MiracastModeWrapper mode, IntPtr hwnd)
        {
        }

        public void HandleStopMiracast()
        {
        }

        public void HandleCancelMiracast()
        {
        }

        public void HandleWindowVisibilityChange(bool visible, string idhash)
        {
        }

        public void HandleInputVerifyCode(string code)
        {
        }

        public void HandleVerifyCodeTimeOut()
        {
        }

        public void HandleUpdateDriver(string idhash, bool update)
        {
        }

        public IEnumerable<WindowCaptureInfoWrapper> HandleGetWindowList() => Array.Empty<WindowCaptureInfoWrapper>();
    }
}
