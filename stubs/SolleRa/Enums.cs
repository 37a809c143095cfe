// STAND-IN for the enums of the SolleRa C++/CLI bridge to the background device service, with the
// members the control center uses; values in declaration order where the code shows none.
namespace SolleRa
{
    public enum ConnectStateWrapper
    {
        kUnknowable,
        kConnected,
        kDisconnected,
        kSwitchingTo,
        kSwitchingSuccess,
        connect_init,
        cancel_conn_cloud_signal,
        conn_cloud_waitting,
        conn_cloud_signaling,
        conn_cloud_success,
        conn_cloud_failed,
        conn_local_failed,
        conn_local_success,
        conn_no_scene,
        conn_no_inter,
        unknow,
        眼镜连接成功,
        音频设备连接成功
    }

    public enum EarphoneModeWrapper
    {
        Reduction,
        Transparent
    }

    public enum EarphoneError
    {
        NotWearing,
        NotSingleWearing
    }

    public enum FlowCaseTypeWrapper
    {
        kAUTO,
        kSEMI_AUTO
    }

    public enum FlowSoundTypeWrapper
    {
        kCall,
        kMediaSound
    }

    public enum PadCoopStatusWrapper
    {
        kNone,
        kClone,
        kExtend
    }

    public enum PadPositionWrapper
    {
        kLeft,
        kUp,
        kRight,
        kDown
    }

    public enum ExtendPositionWrapper
    {
        kLeft,
        kUp,
        kRight,
        kDown
    }

    public enum PadCoopExceptionWrapper
    {
        PCoopException_Normal,
        PCoopException_Offline,
        PCoopException_UnknownIMEI,
        PCoopException_UnknownIpOffline,
        PCoopException_UnknownDeviceDisconnect,
        PCoopException_NoIpError,
        PCoopException_SocketError,
        PCoopException_Network_Error,
        PCoopException_Request_Error,
        PCoopException_Version_Error,
        PCoopException_Config_Error,
        PCoopException_RejectByPad,
        PCoopException_RejectByWindow,
        PCoopException_RemoteDriverRegFailed,
        PCoopException_Intel_Error,
        PCoopException_AMD_Error,
        PCoopException_Drag_Reject,
        PCoopException_Drag_Suspend,
        PCoopException_Drag_TimeOut,
        PCoopException_Drag_TransError,
        ErrCannotFindPc,
        ErrDrmContentPlaying,
        ErrInsufficientCPUCapabi,
        ErrInsufficientDiskSpac,
        ErrLegacyConnectionIsOccupy,
        ErrLowProviderRssi,
        ErrLowWifiRssi,
        ErrMoreDevicesThanLimitation,
        ErrMoreProviderThanLimitation,
        ErrOtherDeviceIsSourceProvided,
        ErrPaused,
        ErrPcStatusSuspend,
        ErrRejectByUser,
        ErrScreenDriverIssues,
        ErrSocketConnectFailed,
        ErrSocketEarlyDisconnect,
        ErrWifiChannelBusy
    }

    public enum DragDropErrorWrapper
    {
        kDragDropErrOK,
        kDragDropErrCancel,
        kDragDropErrChannel,
        kDragDropErrMisconnect,
        kDragDropErrTransfer
    }

    public enum MiracastModeWrapper
    {
        kNone,
        kClone,
        kExtend,
        kWindow
    }

    public enum MonitorPositionWrapper
    {
        Bottom
    }

    public enum MiracastFailedReasonWrapper
    {
        kFail,
        kTimeOut,
        kRejected,
        kPipeOccupied,
        kSinkDiscountry,
        kUpdateDriver,
        kDriverIntelAbnormal,
        kDriverAMDAbnormal,
        kDriverNvidiaAbnormal,
        kVirtualDriverAbnormal,
        kVirtualDriverEnovoAbnormal,
        kVirtualDriverUnknown,
        kWindowModeFgChgFail,
        kOtherFailed
    }

    public enum MiracastVerifyResultWrapper
    {
        kSuccess,
        kFail,
        kAlreadyDone
    }

    public enum DeviceSendingStateWrapper
    {
        kSending,
        TIMEOUT
    }

    public enum DeviceReceivingStateWrapper
    {
        kReceiving,
        REJECTED
    }

    public enum DeviceRingOperatorStatusWrapper
    {
        DEVICE_RING_OPERATOR_STATUS_SUCCESS,
        DEVICE_RING_OPERATOR_STATUS_ABORT,
        DEVICE_RING_OPERATOR_STATUS_AUTO_STOP_BY_SELF,
        DEVICE_RING_OPERATOR_STATUS_AUTO_STOP_TIMEOUT,
        ERROR_DEVICE_BUSY,
        ERROR_DEVICE_NOT_ONLINE,
        ERROR_UNKNOWN
    }
}
