using PcControlCenter.Models;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// The account state the native wrapper reports: whether someone is signed in, and who.
/// </summary>
internal interface IMiAccountService : IBaseUIService
{
    bool IsLogin { get; }
    AccountModel AccoutInfo { get; }
}
