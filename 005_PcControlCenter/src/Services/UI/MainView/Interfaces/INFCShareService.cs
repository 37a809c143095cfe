namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the NFC touch-share toasts and sends back the user's answer.
/// </summary>
public interface INFCShareService : IBaseUIService
{
}
