namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// A service that registers itself with its native wrapper; IocHelper.Init calls Init once on
/// every registered service that is one.
/// </summary>
public interface IBaseUIService
{
    void Init();
}
