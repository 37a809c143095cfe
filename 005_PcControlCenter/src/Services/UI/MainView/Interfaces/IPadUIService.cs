using PcControlCenter.ViewModels;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives the pad cast, pad share and drag-drop callbacks; the open pad page hands in its view model.
/// </summary>
public interface IPadUIService : IBaseUIService
{
    void SetViewModel(PadDeviceViewModel vm);
}
