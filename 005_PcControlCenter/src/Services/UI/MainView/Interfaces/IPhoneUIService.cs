using PcControlCenter.ViewModels;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives the phone ringing, mirroring and network-sharing callbacks; the open phone page hands in its view model.
/// </summary>
public interface IPhoneUIService : IBaseUIService
{
    void SetViewModel(PhoneDeviceViewModel vm);
}
