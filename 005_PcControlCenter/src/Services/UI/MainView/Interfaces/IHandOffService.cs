namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the app hand-off windows and toasts the native wrapper asks for.
/// </summary>
public interface IHandOffService : IBaseUIService
{
}
