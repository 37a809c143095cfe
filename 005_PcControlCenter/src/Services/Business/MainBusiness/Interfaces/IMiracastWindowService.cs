using System.Collections.Generic;
using PcControlCenter.Models.MiracastModels;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// The windows offered for window-mode screen casting.
/// </summary>
public interface IMiracastWindowService
{
    /// <summary>
    /// Positions, in the native window list, of the windows left out of the offer.
    /// </summary>
    HashSet<int> ExcludeWindowPositionSet { get; }

    void AddWindow(MiracastWindowModel miracastWindowModel);
    IEnumerable<MiracastWindowModel> GetAllWindow();
    void ClearWindow();
}
