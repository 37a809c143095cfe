using SolleRa;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Shows the distributed-file toasts the native wrapper asks for and sends back the answer.
/// </summary>
public interface IDistFileService : IBaseUIService, DistFileUICLRWrapper
{
}
