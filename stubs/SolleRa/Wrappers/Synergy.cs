// STAND-IN for the camera and phone-call cooperation parts of the SolleRa C++/CLI bridge
// (CameraCooperationWrapper, TelephoneCooperationWrapper and their UI callback interfaces): the
// native side uses a phone's camera as a PC camera and carries its calls. Here no phone camera
// or call exists: the camera list is empty and the choices the code sends are taken.
using System;
using System.Collections.Generic;

namespace SolleRa
{
    public enum CameraExceptionId
    {
        CameraExceptionAccessUnauthorized,
        CameraExceptionAttachFailed,
        CameraExceptionBackendCloudDeviceSleep,
        CameraExceptionBackendCloudOffline,
        CameraExceptionBackendCloudOtaUpdating,
        CameraExceptionBackendCloudServerNotAvailable,
        CameraExceptionBackendCloudWithoutWhiteName,
        CameraExceptionBleDisabled,
        CameraExceptionCameraDriverError,
        CameraExceptionCameraFcsNoHardwareAccessPermission,
        CameraExceptionCameraFcsPreemptFailed,
        CameraExceptionCloseByRemoteCamera,
        CameraExceptionConnectDisconnected,
        CameraExceptionConnectFail,
        CameraExceptionConnectedByOtherDevice,
        CameraExceptionDeviceIsCalling,
        CameraExceptionPermissionCheck,
        CameraExceptionRemoveWifiApAcquireError,
        CameraExceptionWifiApDisabled,
        CameraExceptionWifiApUsedByOtherApp
    }

    public enum TeleExceptionId
    {
        TeleExceptionNone,
        TeleExceptionConnectDisconnected,
        TeleExceptionDeviceOccupation,
        TeleExceptionMicrophoneCapacityIsDown,
        TeleExceptionSpeakerCapacityIsDown,
        TeleExceptionTransferCallsFromLocal
    }

    public class CamreaDeviceInfoWrapper
    {
        public string device_id;
        public string device_name;
        public int camera_type;
    }

    public interface ICameraCooperationWrapperUI
    {
        void ExceptionCallback(CameraExceptionId exception_id, string device_name);
        void FirstUsedCallback();
        void CloseCameraToast();
        void OnOpenCloseCamera(string device_id, bool open);
        void OnShowCombinedPrompt(string appname);
        void OnCloseCombinedPrompt();
        void OnAddLocalCamera(string device_name);
        void OnRemoveDistributedCamera(string device_id);
        void OnClearDistributedCamera();
        void OnShowCameraBall(bool open);
        void OnUpdateCameraBallState(string device_id, string facing, bool isCombined);
        void OnAddDistributedCamera(IEnumerable<CamreaDeviceInfoWrapper> device_list);
        void OnReSetSelectItem(string camera_id);
    }

    public interface ITelephoneCooperationWrapperUI
    {
        void OnPhoneToastClose(string device_id);
        void OnTeleActive(string device_id);
        void OnTeleTimeUpdate(string device_id, uint minutes, uint seconds);
        void OnTeleToast(string device_id, TeleExceptionId exception_id);
        void OnPhoneToastShow(string device_id, string address, string device_name, bool is_answered);
        void OnContactNameUpdate(string device_id, string address, string contactName);
    }

    public class CameraCooperationWrapper
    {
        private static readonly CameraCooperationWrapper _instance = new();

        public static CameraCooperationWrapper GetInstance() => _instance;

        public void AddUI(ICameraCooperationWrapperUI ui)
        {
        }

        /// <summary>The phone cameras offered; none here.</summary>
        public IEnumerable<CamreaDeviceInfoWrapper> HandleGetCameraList() => Array.Empty<CamreaDeviceInfoWrapper>();

        public void HandleSelectCombinedCamera(string camera_id, string facing, bool select, bool reset)
        {
        }
    }

    public class TelephoneCooperationWrapper
    {
        private static readonly TelephoneCooperationWrapper _instance = new();
        private readonly UIRegistry<ITelephoneCooperationWrapperUI> _uis = new();

        public static TelephoneCooperationWrapper GetInstance() => _instance;

        public void AddUI(ITelephoneCooperationWrapperUI ui) => _uis.Add(ui);

        /// <summary>There is no call here, so answering, rejecting and hanging up close its toast.</summary>
        public void HandleAnswer(string device_id) => _uis.Raise(ui => ui.OnPhoneToastClose(device_id));

        public void HandleReject(string device_id) => _uis.Raise(ui => ui.OnPhoneToastClose(device_id));

        public void HandleHangup(string device_id) => _uis.Raise(ui => ui.OnPhoneToastClose(device_id));

        public void HandleSilence(string device_id, bool silence)
        {
        }
    }
}
