namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the relayed clipboard messages as toasts.
/// </summary>
public interface IRelayUIService : IBaseUIService
{
}
