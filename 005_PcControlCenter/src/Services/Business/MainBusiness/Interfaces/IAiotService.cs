using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// AIOT的底层network调用，保证原子性。
/// </summary>

public interface IAiotService
{
    /// <summary>
    /// Nested in the interface, so it is referenced as IAiotService.EdgeTriggerMode.
    /// </summary>
    public enum EdgeTriggerMode
    {
        Teaching,
        Loading,
        TransmitToLoading,
        Select,
        Close,
        Trigger,
        IpConnect,
        Popup
    }

    /// <summary>
    /// 开启/关闭互传
    /// </summary>
    /// <param name="mode"></param>
    public void OpenSmartshareDesktop(SynergeyActionMode mode);

    /// <summary>
    /// 开启/关闭手机热点
    /// </summary>
    /// <param name="mode"></param>
    public void OpenHotSpot(SynergeyActionMode mode);

    /// <summary>
    /// 开启/关闭键鼠共享
    /// </summary>
    /// <param name="mode"></param>
    public void OpenKeyboardMouseShare(SynergeyActionMode mode);

    /// <summary>
    /// 平板共享
    /// </summary>
    public void ShowPadShareEdgeWindow(int x, EdgeTriggerMode mode, bool fromLeft);
}
