/*
 * Contract for launching external features: system optimization, an app with optional arguments
 * and a super-only switch, and a search bar located by install path.
 */
namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

public interface IAppCallService
{
    /// <summary>
    /// 系统优化
    /// </summary>
    public void OpenSystemOptimization();

    /// <summary>
    /// 打开超级小爱
    /// </summary>
    public void OpenXiaoaiApp(string? args = null, bool only_super = false);

    public void OpenSuperXiaoaiSearchBar(string installPath);
}
