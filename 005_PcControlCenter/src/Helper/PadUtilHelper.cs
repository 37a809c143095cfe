/*
 * Maps pad-cooperation error codes and device-ring statuses to localized UI strings, fetched from
 * ResourcesHelper by resource key. Each method first loads a default string. A switch then
 * overwrites it when the code matches a case, so any value that no case lists falls back to that
 * default. Title, main-button tip and description are separate lookups with their own groupings of
 * codes. A caller building a full message calls each one with the same code, and the three results
 * need not agree on how codes are grouped.
 */
using SolleRa;
namespace PcControlCenter.Helper {
    class PadUtilHelper {
        /// <summary>
        /// Returns the dialog title for a pad-cooperation code. Codes with no case keep
        /// PadCoopTitleNormal. Several codes share one title, so the title alone cannot tell them
        /// apart; Exception2Desc gives the per-code text.
        /// </summary>
        public static string Exception2Title(PadCoopExceptionWrapper exception) {
            string title = ResourcesHelper.Resources("PadCoopTitleNormal");
            switch (exception) {
                // Ten codes, PCoopException_Normal among them, fall through to the same
                // can-not-connect title. Adding a code to this group changes only its title, not
                // its tip or description.
                case PadCoopExceptionWrapper.PCoopException_Normal:
                case PadCoopExceptionWrapper.PCoopException_RejectByWindow:
                case PadCoopExceptionWrapper.PCoopException_RejectByPad:
                case PadCoopExceptionWrapper.PCoopException_SocketError:
                case PadCoopExceptionWrapper.PCoopException_NoIpError:
                case PadCoopExceptionWrapper.PCoopException_Offline:
                case PadCoopExceptionWrapper.PCoopException_UnknownIpOffline:
                case PadCoopExceptionWrapper.PCoopException_UnknownDeviceDisconnect:
                case PadCoopExceptionWrapper.PCoopException_RemoteDriverRegFailed:
                case PadCoopExceptionWrapper.PCoopException_UnknownIMEI:
                    title = ResourcesHelper.Resources("PadCoopTitleCannotConnect");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Config_Error:
                    title = ResourcesHelper.Resources("PadCoopTitleGraphicSetting");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Intel_Error:
                    title = ResourcesHelper.Resources("PadCoopTitleGraphicIntelNotReady");
                    break;
                case PadCoopExceptionWrapper.PCoopException_AMD_Error:
                    title = ResourcesHelper.Resources("PadCoopTitleGraphicAMDNotReady");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_TimeOut:
                    title = ResourcesHelper.Resources("PadCoopTitleTimeOut");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_Suspend:
                    title = ResourcesHelper.Resources("PadCoopTitleSuspend");
                    break;
                // A rejected drag and a request error both show the failed-file-transfer title,
                // while Exception2Desc still gives them different descriptions.
                case PadCoopExceptionWrapper.PCoopException_Drag_Reject:
                case PadCoopExceptionWrapper.PCoopException_Request_Error:
                    title = ResourcesHelper.Resources("PadCoopTitleFileTransferFailed");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Version_Error:
                    title = ResourcesHelper.Resources("PadCoopTitlePadVersion");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Network_Error:
                    title = ResourcesHelper.Resources("PadCoopTitleCheckNetwork");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_TransError:
                    title = ResourcesHelper.Resources("PadCoopTitleTransferError");
                    break;
            }
            return title;
        }

        /// <summary>
        /// Returns the short tip for the main button after a connection attempt fails. Only five
        /// codes get the device-busy text. Every other code keeps FuncConnectionFailed, including
        /// UnknownIpOffline, UnknownDeviceDisconnect and the drag and graphics codes.
        /// </summary>
        public static string Exception2MainButtonTip(PadCoopExceptionWrapper exception) {
            string title = ResourcesHelper.Resources("FuncConnectionFailed");
            switch (exception) {
                // This group is a subset of the can-not-connect group in Exception2Title. So
                // PCoopException_Normal or UnknownIMEI gets the can-not-connect title but the
                // default tip.
                case PadCoopExceptionWrapper.PCoopException_RejectByWindow:
                case PadCoopExceptionWrapper.PCoopException_RejectByPad:
                case PadCoopExceptionWrapper.PCoopException_SocketError:
                case PadCoopExceptionWrapper.PCoopException_NoIpError:
                case PadCoopExceptionWrapper.PCoopException_Offline:
                    title = ResourcesHelper.Resources("NetCollab_Toast_kNCDeviceBusy");
                    break;
            }
            return title;
        }

        /// <summary>
        /// Returns the body text for a code. Unlike the title, each listed code gets its own key.
        /// The pairing follows this table, not the enum names: NoIpError gives
        /// PadCoopDesPortraitNotSupport and SocketError gives PadCoopDesCheckDriver. Check the key
        /// itself before moving a case.
        /// </summary>
        public static string Exception2Desc(PadCoopExceptionWrapper exception) {
            string desc = ResourcesHelper.Resources("PadCoopDesNormal");
            switch (exception) {
                // PCoopException_Normal does not get PadCoopDesNormal. Only codes that no case
                // lists reach that default.
                case PadCoopExceptionWrapper.PCoopException_Normal:
                    desc = ResourcesHelper.Resources("PadCoopDesOffline");
                    break;
                case PadCoopExceptionWrapper.PCoopException_RejectByWindow:
                    desc = ResourcesHelper.Resources("PadCoopDesAlreadyConnect");
                    break;
                case PadCoopExceptionWrapper.PCoopException_RejectByPad:
                    desc = ResourcesHelper.Resources("PadCoopDesOtherDeviceSwitch");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Config_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesGraphicSetting");
                    break;
                case PadCoopExceptionWrapper.PCoopException_SocketError:
                    desc = ResourcesHelper.Resources("PadCoopDesCheckDriver");
                    break;
                case PadCoopExceptionWrapper.PCoopException_UnknownIMEI:
                    desc = ResourcesHelper.Resources("PadCoopDesRemoteControlAlreadyConnect");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Intel_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesGraphicIntel");
                    break;
                case PadCoopExceptionWrapper.PCoopException_AMD_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesGraphicAMD");
                    break;
                case PadCoopExceptionWrapper.PCoopException_NoIpError:
                    desc = ResourcesHelper.Resources("PadCoopDesPortraitNotSupport");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_TimeOut:
                    desc = ResourcesHelper.Resources("PadCoopDesDropFileFailed");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Offline:
                    desc = ResourcesHelper.Resources("PadCoopDesP2PNotAvailable");
                    break;
                case PadCoopExceptionWrapper.PCoopException_UnknownIpOffline:
                    desc = ResourcesHelper.Resources("PadCoopDesConnectTimeOut");
                    break;
                case PadCoopExceptionWrapper.PCoopException_UnknownDeviceDisconnect:
                    desc = ResourcesHelper.Resources("PadCoopDesLocalDriverRegFailed");
                    break;
                case PadCoopExceptionWrapper.PCoopException_RemoteDriverRegFailed:
                    desc = ResourcesHelper.Resources("PadCoopDesRemoteDriverRegFailed");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_Suspend:
                    desc = ResourcesHelper.Resources("PadCoopDesSuspendInWork");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_Reject:
                    desc = ResourcesHelper.Resources("PadCoopDesDragFolder");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Request_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesEmptyFileList");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Version_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesPadVersion");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Network_Error:
                    desc = ResourcesHelper.Resources("PadCoopDesCheckNetwork");
                    break;
                case PadCoopExceptionWrapper.PCoopException_Drag_TransError:
                    desc = ResourcesHelper.Resources("PadCoopDesTransferError");
                    break;
            }
            return desc;
        }

        /// <summary>
        /// Returns the text shown after a request to ring a device. Only ERROR_DEVICE_BUSY switches
        /// to DeviceRingingText; every other status returns DeviceRingFailedText.
        /// </summary>
        public static string RingException2Text(DeviceRingOperatorStatusWrapper exception) {
            string des = ResourcesHelper.Resources("DeviceRingFailedText");
            switch (exception) {
                case DeviceRingOperatorStatusWrapper.ERROR_DEVICE_BUSY:
                    des = ResourcesHelper.Resources("DeviceRingingText");
                    break;
                // The not-online and unknown cases leave the default failed text in place, which
                // is the same result as a status with no case.
                case DeviceRingOperatorStatusWrapper.ERROR_DEVICE_NOT_ONLINE:
                    break;
                case DeviceRingOperatorStatusWrapper.ERROR_UNKNOWN:
                    break;
            }
            return des;
        }
    }
}
