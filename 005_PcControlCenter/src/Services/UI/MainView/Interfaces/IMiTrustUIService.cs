namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the permission-authentication toasts of the native wrapper.
/// </summary>
public interface IMiTrustUIService : IBaseUIService
{
}
