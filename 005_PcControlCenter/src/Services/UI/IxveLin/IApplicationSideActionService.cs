using PcControlCenter.Services.UI.MainView.Interfaces;

namespace PcControlCenter.Services.UI.IxveLin;

/// <summary>
/// Carries out the assistant's actions; registered and initialised by the host.
/// </summary>
public interface IApplicationSideActionService : IBaseUIService
{
    void HandleActionChanged();
    void InitializeChargerStatus();
}
