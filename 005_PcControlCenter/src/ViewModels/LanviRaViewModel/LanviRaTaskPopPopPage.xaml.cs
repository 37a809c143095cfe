using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml.Media;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;

namespace PcControlCenter.ViewModels.LanviRaViewModel;

/// <summary>
/// Drop 页面对话框弹出窗口
/// </summary>
public partial class LanviRaTaskPopPageViewModel : ObservableObject
{
    /// <summary>
    /// 对话框调用位置[手机界面、发送列表界面、传输设备界面]
    /// </summary>
    private PopupSource _source = PopupSource.FromMainPage;


    /// <summary>
    /// 当前对话窗口的类型 见 LanviRaPopDialogType
    /// </summary>
    private LanviRaPopDialogType dialogtype;

    /// <summary>
    /// 是否有操作任务
    /// </summary>
    private bool _taskOperation = true;

    /// <summary>
    /// 检查是否按下了右键
    /// </summary>
    private bool _clickRightButton;

    /// <summary>
    /// 操作任务的ID
    /// </summary>
    private int _curTaskId;

    /// <summary>
    /// 操作任务的设备ID
    /// </summary>
    private uint _curDeviceId;
    #region 属性

    /// <summary>
    /// 对话框调用位置[手机界面、发送列表界面、传输设备界面]
    /// </summary>
    public PopupSource DialogPopupSource
    {
        // The default is FromMainPage until a caller sets it.
        get => _source;
        set => SetProperty(ref _source, value);
    }

    /// <summary>
    /// 当前对话窗口的类型 见 LanviRaPopDialogType
    /// </summary>
    public LanviRaPopDialogType DialogType
    {
        get => dialogtype;
        set => SetProperty(ref dialogtype, value);
    }

    /// <summary>
    /// 操作任务的对应ID
    /// </summary>
    public int CurTaskId
    {
        get => _curTaskId;
        set => SetProperty(ref _curTaskId, value);
    }

    /// <summary>
    /// 操作任务的对应设备
    /// </summary>
    public uint CurDeviceID
    {
        get => _curDeviceId;
        set => SetProperty(ref _curDeviceId, value);
    }

    /// <summary>
    /// 是否是任务栏操作
    /// </summary>
    public bool TaskOperation
    {
        // The default is true, so a new dialog counts as a task operation unless it is set
        // otherwise.
        get => _taskOperation;
        set => SetProperty(ref _taskOperation, value);
    }
    #endregion

    #region 私有变量

    /// <summary>
    /// 是否点击了右键
    /// </summary>
    public bool ClickRightButton
    {
        // Raises a change event only when the value actually changes, as the other properties here
        // do.
        get => _clickRightButton;
        set => SetProperty(ref _clickRightButton, value);
    }

    #endregion
}
