using SolleRa;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives device-info (battery, model image) and audio-share callbacks of the native wrappers.
/// </summary>
public interface IDeviceInfoService : IBaseUIService, DeviceInfoUICLRWrapper, AudioShareUICLRWrapper
{
}
