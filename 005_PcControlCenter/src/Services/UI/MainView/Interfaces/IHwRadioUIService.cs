using System;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Forwards the radio state changes of the native wrapper, split into Wi-Fi and Bluetooth.
/// </summary>
public interface IHwRadioUIService : IBaseUIService
{
    event Action<bool> OnWiFiStateChanged;
    event Action<bool> OnBluetoothStateChanged;
}
