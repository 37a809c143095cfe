namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows or closes the firewall repair prompt.
/// </summary>
public interface IFirewallUIService : IBaseUIService
{
}
