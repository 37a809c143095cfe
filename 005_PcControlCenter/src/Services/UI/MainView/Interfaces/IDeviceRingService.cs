/*
 * Declares the device-ring UI service together with a static helper that turns a device's ring
 * support and the last operator status into a DeviceRingState.
 */
using SolleRa;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Services.UI.MainView.Interfaces
{
    /// <summary>
    /// Derives from DeviceRingWrapperUI, so implementers also take on that wrapper interface's
    /// members.
    /// </summary>
    internal interface IDeviceRingService : DeviceRingWrapperUI
    {
        /// <summary>
        /// A device without ring support is NotSupport whatever the status. For a supported device,
        /// ABORT maps to Ringing and every other status, listed or not, maps to Normal.
        /// </summary>
        static DeviceRingState ProcessOnDeviceSupportRing(string device_id, bool device_support_ring,
            bool package_support, DeviceRingOperatorStatusWrapper ststus)
        {
            var state = DeviceRingState.NotSupport;
            if (device_support_ring)
            {
                switch (ststus)
                {
                    case DeviceRingOperatorStatusWrapper.DEVICE_RING_OPERATOR_STATUS_ABORT:
                        state = DeviceRingState.Ringing;
                        break;
                    case DeviceRingOperatorStatusWrapper.DEVICE_RING_OPERATOR_STATUS_SUCCESS:
                    case DeviceRingOperatorStatusWrapper.DEVICE_RING_OPERATOR_STATUS_AUTO_STOP_BY_SELF:
                    case DeviceRingOperatorStatusWrapper.DEVICE_RING_OPERATOR_STATUS_AUTO_STOP_TIMEOUT:
                        state = DeviceRingState.Normal;
                        break;
                    default:
                        state = DeviceRingState.Normal;
                        break;
                }
            }

            return state;
        }
    }
}
