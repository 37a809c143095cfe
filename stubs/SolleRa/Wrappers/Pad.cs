// STAND-IN for the pad parts of the SolleRa C++/CLI bridge (PadCoopWrapper, PadShareWrapper,
// MouseTriggerPadShareWrapper, DragDropWrapper, DeviceRingWrapper and their UI callback
// interfaces): the native side casts to, shares keyboard and mouse with, drops files on and rings
// the user's pads and phones. Here no device is ever found: a cast or share request is answered
// as exited for that id, a ring request with "device not online", and the settings the code
// reads back are kept.
using System.Collections.Generic;

namespace SolleRa
{
    public enum PadDockerStatusWrapper
    {
        kPadDockerHide,
        kPadDockerLeft,
        kPadDockerRight
    }

    public enum DeviceRingStatusWrapper
    {
        NoRinging,
        Ringing,
        DeviceRingStatus_kRinging = Ringing,
        DeviceRingStatus_kStopByUser
    }

    public enum DeviceRingMethodWrapper
    {
        kStartRinging,
        kStopRinging
    }

    public interface PadCoopWrapperUI
    {
        void OnAudioSourceChanged(string device_id, bool use_pc_audio, PadCoopStatusWrapper status);
        void OnCastExit(string device_id);
        void OnCloneModeOn(string device_id);
        void OnDropFuncStatus(string device_id, bool is_enable);
        void OnDropModeChanged(string device_id, PadCoopStatusWrapper status);
        void OnExceptionToast(string device_id, PadCoopStatusWrapper status, PadCoopExceptionWrapper exception);
        void OnExtendModeOn(string device_id);
        void OnPadRatioChanged(string device_id, bool follow_pc);
        void OnStartDrop(string device_id, PadCoopStatusWrapper status);
        void OnMonitorPositionChanage(string device_id, ExtendPositionWrapper pos);
    }

    public interface PadShareWrapperUI
    {
        void OnExceptionToast(string device_id, PadCoopExceptionWrapper exception, int error_code);
        void OnShareModeExit(string device_id);
        void OnShareModeOn(string device_id);
        void OnShareModeStatus(string device_id, bool is_enable);
        void OnStartShareMode(string device_id);
        void OnSharePositionChanage(PadPositionWrapper pos);
    }

    public interface MouseTriggerPadShareWrapperUI
    {
        void OnConfirmResult(string device_id, bool can_start);
        void OnConnectResult(bool success);
        void OnDeviceAdd(DeviceInfoWrapper device);
        void OnDeviceLost(DeviceInfoWrapper device);
        void OnTriggerWindowClose();
        void OnTriggerWindowShow(PadPositionWrapper direction, long pos_x, IEnumerable<DeviceInfoWrapper> devices);
        void OnPromptWindowShow(PadPositionWrapper direction, long pos_x);
    }

    public interface DragDropWrapperUI
    {
        void OnShowDragDropProgressPage();
        void OnCloseDragDropProgressPage();
        void OnUpdateDragDropProgress(ulong total_len, ulong transferred_len);
        void OnDragDropResult(DragDropErrorWrapper result);
    }

    public interface DeviceRingWrapperUI
    {
        void OnDeviceSupportRing(string device_id, bool device_support_ring, bool package_support, DeviceRingOperatorStatusWrapper ststus);
        void OnUpdateDeviceRingStatus(string device_id, DeviceRingStatusWrapper status);
        void OnDeviceRingError(string device_id, DeviceRingMethodWrapper method, DeviceRingOperatorStatusWrapper status);
    }

    public partial class PadCoopWrapper
    {
        private static readonly PadCoopWrapper _instance = new();
        private readonly UIRegistry<PadCoopWrapperUI> _uis = new();

        public static PadCoopWrapper GetInstance() => _instance;

        public void AddUI(PadCoopWrapperUI ui) => _uis.Add(ui);

        /// <summary>No pad is found here, so the cast is reported exited for that id.</summary>
        public void HandleDropToPadRequest(string device_id, PadCoopStatusWrapper status) =>
            _uis.Raise(ui => ui.OnCastExit(device_id));

        public void HandleCastExit(string device_id) => _uis.Raise(ui => ui.OnCastExit(device_id));

        /// <summary>The side bar position set for the cast mode, hidden until one is set.</summary>
        public PadDockerStatusWrapper HandleGetPadDockerStatus(PadCoopStatusWrapper status) => _dockerStatus.TryGetValue(status, out PadDockerStatusWrapper docker) ? docker : PadDockerStatusWrapper.kPadDockerHide;

        /// <summary>Whether the pad follows the PC's resolution, as last set.</summary>
        public bool HandleGetPadResolution() => _followPcResolution;

        /// <summary>Whether the pad plays the PC's audio in the cast mode, as last set.</summary>
        public bool HandleGetAudioSource(PadCoopStatusWrapper status) => _usePcAudio.TryGetValue(status, out bool pc_audio) && pc_audio;
    }

    public partial class PadShareWrapper
    {
        private static readonly PadShareWrapper _instance = new();
        private readonly UIRegistry<PadShareWrapperUI> _uis = new();

        public static PadShareWrapper GetInstance() => _instance;

        public void AddUI(PadShareWrapperUI ui) => _uis.Add(ui);

        /// <summary>No pad is found here, so the share is reported exited for that id.</summary>
        public void HandleStartShare(string device_id, bool from_user = true) =>
            _uis.Raise(ui => ui.OnShareModeExit(device_id));

        public void HandleShareExit(string device_id) => _uis.Raise(ui => ui.OnShareModeExit(device_id));

        /// <summary>The side of the PC screen the shared pad sits on.</summary>
        public PadPositionWrapper HandleGetPadShareMonitorPosition() => _monitorPosition;
    }

    public partial class MouseTriggerPadShareWrapper
    {
        private static readonly MouseTriggerPadShareWrapper _instance = new();

        public static MouseTriggerPadShareWrapper GetInstance() => _instance;

        public void SetUI(MouseTriggerPadShareWrapperUI ui)
        {
        }

        public void HandleConfirmShare(string device_id)
        {
        }

        public void HandlePadShareState(bool success)
        {
        }

        public void HandleTriggerWindowStatus(bool show)
        {
        }
    }

    public class DragDropWrapper
    {
        private static readonly DragDropWrapper _instance = new();

        public static DragDropWrapper GetInstance() => _instance;

        public void SetUI(DragDropWrapperUI ui)
        {
        }

        public void HandleCancelDragDropFileTransfer()
        {
        }
    }

    public class DeviceRingWrapper
    {
        private static readonly DeviceRingWrapper _instance = new();
        private readonly UIRegistry<DeviceRingWrapperUI> _uis = new();

        public static DeviceRingWrapper GetInstance() => _instance;

        public void AddUI(DeviceRingWrapperUI ui) => _uis.Add(ui);

        /// <summary>No device is online here, so the request is answered with that error.</summary>
        public void HandleStartRingingDevice(string device_id) =>
            _uis.Raise(ui => ui.OnDeviceRingError(device_id, DeviceRingMethodWrapper.kStartRinging, DeviceRingOperatorStatusWrapper.ERROR_DEVICE_NOT_ONLINE));

        public void HandleStopRingingDevice(string device_id) =>
            _uis.Raise(ui => ui.OnDeviceRingError(device_id, DeviceRingMethodWrapper.kStopRinging, DeviceRingOperatorStatusWrapper.ERROR_DEVICE_NOT_ONLINE));
    }
}
