using SolleRa;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives the connection callbacks of the native wrapper and passes them on to IDeviceService.
/// </summary>
public interface IConnectionUIService : IBaseUIService, ConnectionUIWrapper
{
}
