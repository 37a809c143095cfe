namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the low-power notifications of a connected device.
/// </summary>
public interface ILowPowerNotificationService : IBaseUIService
{
}
