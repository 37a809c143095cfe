// STAND-IN for the connection part of the SolleRa C++/CLI bridge (ConnectionClrWrapper, its UI
// callback interface and data): the native side discovers and connects the user's phones, pads
// and cars; here no device is ever found, so a connect request is answered as failed for that id.
using System.Collections.Generic;

namespace SolleRa
{
    public enum CDeviceTypeWrapper
    {
        EUnknown,
        EPhone,
        EPad,
        ECar,
        CDeviceTypeCar = ECar
    }

    public enum ConnectDeviceResultWrapper
    {
        EConnectSuccess,
        EConnectFailedInternalError
    }

    public enum DisplayFeatureTypeWrapper
    {
        EHotspot,
        EMirror,
        EPadMirror,
        ERingDevice,
        EBatteryLevel,
        EPadShare
    }

    public class DeviceInfoWrapper
    {
        public string idhash;
        public string name;
        public CDeviceTypeWrapper device_type;
        public bool found_by_lyra;
    }

    public interface ConnectionUIWrapper
    {
        void OnConnectRejected();
        void OnDeviceAdded(DeviceInfoWrapper device_info);
        void OnAllDeviceCleared();
        void OnDeviceCleared(bool idm);
        void OnIDMDeviceClearedExcept(string device_id);
        void OnDeviceConnectResult(ConnectDeviceResultWrapper result, DeviceInfoWrapper device_info);
        void OnDeviceDisconnected(string device_id);
        void OnDeviceDisplayedFeatureUpdate(string device_id, DisplayFeatureTypeWrapper type, bool available);
        void OnDeviceListGetResult(IEnumerable<DeviceInfoWrapper> devices);
        void OnDeviceNameUpdate(string device_id, string device_name);
        void OnDeviceRemoved(string device_id);
        void OnDeviceToBeConfirm();
        void OnHidePopDialog();
    }

    public class ConnectionClrWrapper
    {
        private static readonly ConnectionClrWrapper _instance = new();
        private readonly UIRegistry<ConnectionUIWrapper> _uis = new();

        public static ConnectionClrWrapper GetInstance() => _instance;

        public void AddUI(ConnectionUIWrapper ui) => _uis.Add(ui);

        /// <summary>No device is known here, so the request is answered as failed for that id.</summary>
        public void HandleConnectDevice(string idhash)
        {
            var device = new DeviceInfoWrapper { idhash = idhash };
            _uis.Raise(ui => ui.OnDeviceConnectResult(ConnectDeviceResultWrapper.EConnectFailedInternalError, device));
        }
    }

    /// <summary>
    /// The bridge's start and stop, and the control-center visibility it is told about.
    /// </summary>
    public partial class MiSmartShareWrapper
    {
        private static readonly MiSmartShareWrapper _instance = new();

        public static MiSmartShareWrapper GetInstance() => _instance;

        public void Init(string commline)
        {
        }

        public void UnInit()
        {
        }

        public void HandleWindowVisibilityChange(bool visible)
        {
        }
    }
}
