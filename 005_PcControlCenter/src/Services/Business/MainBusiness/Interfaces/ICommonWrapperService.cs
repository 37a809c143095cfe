using PcControlCenter.Services.UI.MainView.Interfaces;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// Receives the common native callbacks (power suspend and resume).
/// </summary>
public interface ICommonWrapperService : IBaseUIService
{
}
