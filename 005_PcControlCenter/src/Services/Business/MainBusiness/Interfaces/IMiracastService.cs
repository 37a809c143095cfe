using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// Screen casting to a TV.
/// </summary>
public interface IMiracastService
{
    void OpenCastScreen(SynergeyActionMode mode);
}
