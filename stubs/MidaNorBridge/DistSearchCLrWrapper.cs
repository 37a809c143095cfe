// Stand-in for the bridge's distributed search client (native, searches on other devices through
// the background service). No device is known here: a connect or disconnect request is answered
// through the registered UI interfaces with the request's device id and id, as not connected.
using System.Collections.Generic;

namespace SolleRa.CommonSpace
{
    public class DistSearchCLrWrapper
    {
        /// <summary>
        /// DeviceInfo.state / OnDeviceConnectStatus state of a device that is not connected.
        /// </summary>
        public const uint kNotConnected = 0;

        private static readonly DistSearchCLrWrapper instance_ = new DistSearchCLrWrapper();
        private readonly List<IDistSearchWrapperUI> uis_ = new List<IDistSearchWrapperUI>();

        public static DistSearchCLrWrapper GetInstance()
        {
            return instance_;
        }

        public void AddUI(IDistSearchWrapperUI ui)
        {
            if (!uis_.Contains(ui))
                uis_.Add(ui);
        }

        public void HandleConnectDevice(string device_id, long id)
        {
            uis_.ForEach(ui => ui.OnDeviceConnectStatus(device_id, kNotConnected, id));
        }

        public void HandleDisconnectDevice(string device_id, long id)
        {
            uis_.ForEach(ui => ui.OnDeviceConnectStatus(device_id, kNotConnected, id));
        }

        /// <summary>
        /// Hands a local file to a connected device; with none connected there is nowhere to send it.
        /// </summary>
        public void HandleDropFile(string path)
        {
        }
    }
}
