namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives the earphone callbacks and keeps the earphone models and toasts.
/// </summary>
public interface IEarphoneUIService : IBaseUIService
{
}
