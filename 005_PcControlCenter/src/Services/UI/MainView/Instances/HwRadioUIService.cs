/*
 * Relays radio state changes from the native HwRadioWrapper to subscribers. Init registers this
 * object, and each change is routed by radio type to the Wi-Fi or Bluetooth event; other types are
 * ignored.
 */
using System;
using SolleRa.CommonSpace;
using PcControlCenter.ViewModels;
using PcControlCenter.Services.UI.MainView.Interfaces;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    public class HwRadioUIService : IHwRadioUIService, IHwRadioWrapperUI
    {
        public event Action<bool> OnWiFiStateChanged;
        public event Action<bool> OnBluetoothStateChanged;

        public void Init()
        {
            HwRadioWrapper.GetInstance().AddUI(this);
        }

        public void OnHWRadioStateChange(HWRadioTypeWrapper type, bool state)
        {
            // Subscribers receive only the new on or off state, and no event fires when there are
            // no subscribers.
            if (type == HWRadioTypeWrapper.RADIO_WLAN)
            {
                OnWiFiStateChanged?.Invoke(state);
            }
            else if (type == HWRadioTypeWrapper.RADIO_BLUETOOTH)
            {
                OnBluetoothStateChanged?.Invoke(state);
            }
        }

        public void OnRepairHWRadioFailed(HWRadioTypeWrapper type)
        {
        }
    }
}
