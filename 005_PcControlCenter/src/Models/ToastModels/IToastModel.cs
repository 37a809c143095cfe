using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using static PcControlCenter.Helper.EnumDefinition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;

namespace PcControlCenter.Models.ToastModels;

/// <summary>
/// Toast view model; configure through the Set methods before showing.
/// </summary>
public interface IToastModel
{
    NotifyToastType NotifyType { get; set; }

    /// <summary>
    /// SuperXiaoai弹窗的长度
    /// </summary>
    int PopupPageWidth { get; set; }

    /// <summary>
    /// 关闭按钮看是否绑定
    /// </summary>
    ICommand? CloseCommand { get; set; }

    /// <summary>
    /// 右侧图标来源
    /// </summary>
    Uri? Icon { get; set; }

    /// <summary>
    /// 右侧图标是否可见
    /// </summary>
    bool IconVisibility { get; set; }

    /// <summary>
    /// 右侧图标的宽度
    /// 确保Message可以在右侧图标左侧左对齐
    /// 12 + （宽度100+8）*2 + 12
    /// </summary>
    int TextWidth { get; set; }

    /// <summary>
    /// Progress进度条宽度
    /// </summary>
    int ProgressWidth { get; set; }

    /// <summary>
    /// 标题内容
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// 标题是否可见
    /// </summary>
    bool TitleVisibility { get; set; }

    /// <summary>
    /// 正文内容
    /// </summary>
    string Content { get; set; }

    /// <summary>
    /// 正文是否可见
    /// </summary>
    bool ContentVisibility { get; set; }

    /// <summary>
    /// 左侧按钮内容
    /// </summary>
    string LeftButtonContent { get; set; }

    /// <summary>
    /// 左侧按钮是否可见
    /// </summary>
    bool LeftButtonVisibility { get; set; }

    /// <summary>
    /// 左侧按钮命令绑定
    /// </summary>
    ICommand? LeftCommand { get; set; }

    /// <summary>
    /// 右侧按钮内容
    /// </summary>
    string RightButtonContent { get; set; }

    /// <summary>
    /// 右侧按钮是否可见
    /// </summary>
    bool RightButtonVisibility { get; set; }

    /// <summary>
    /// 右侧按钮命令
    /// </summary>
    ICommand? RightCommand { get; set; }

    /// <summary>
    /// 按钮栏是否可见
    /// </summary>
    bool ButtonPanelVisibility { get; set; }

    /// <summary>
    /// 文件当前值
    /// </summary>
    double ProgressCurValue { get; set; }

    /// <summary>
    /// 进度条值总和
    /// </summary>
    double ProgressTotalValue { get; set; }

    /// <summary>
    /// 进度条百分比显示
    /// </summary>
    double ProgressBarValue { get; set; }

    /// <summary>
    /// 进度条的单位
    /// </summary>
    string ProgressUnit { get; set; }

    /// <summary>
    /// 进度条显示前缀
    /// </summary>
    string ProgressContentPrefix { get; set; }

    /// <summary>
    /// CheckBox显示内容
    /// </summary>
    string CheckboxContent { get; set; }

    /// <summary>
    /// Checkbox是否选择
    /// </summary>
    bool CheckboxChecked { get; set; }

    /// <summary>
    /// Checkbox选择改变之后的委托
    /// </summary>
    Action<bool> CheckboxChangedAction { get; set; }

    /// <summary>
    /// 左侧按钮点击之后的委托
    /// </summary>
    Action LeftBtnAction { get; set; }

    /// <summary>
    /// 右侧按钮点击之后的委托
    /// </summary>
    Action RightBtnAction { get; set; }

    /// <summary>
    /// 关闭按钮点击之后的委托
    /// </summary>
    Action CloseBtnAction { get; set; }

    /// <summary>
    /// 倒计时结束之后的委托
    /// </summary>
    Action TimeoutAction { get; set; }

    /// <summary>
    /// Layout values are bound by the view.
    /// </summary>
    CornerRadius CheckBoxCornerRadius { get; set; }

    ToastButtonStyle LeftButtonStyle { get; set; }

    ToastButtonStyle RightButtonStyle { get; set; }

    /// <summary>
    /// 配置浮窗的默认行为，需要先在Main线程中初始化窗口
    /// 默认情况下，浮窗点击之外的位置会触发Close事件
    /// </summary>
    void SetToastCloseAction(Action closeAction);

    /// <summary>
    /// 配置浮窗主体内容
    /// </summary>
    void SetToastMain(string? title = null, string? content = null, Uri? contentIconPath = null,
        VerticalAlignment alignment = VerticalAlignment.Center);

    /// <summary>
    /// 配置按钮的显示和行为
    /// </summary>
    /// <param name="leftButtonContent">左按钮显示，为null时自动隐藏</param>
    /// <param name="rightButtonContent">右按钮显示，为null时自动隐藏</param>
    /// <param name="leftAction">左按钮执行的Action，锁定期间不会执行</param>
    /// <param name="rightAction">右按钮执行的Action，锁定期间不会执行</param>
    /// <param name="exitAction">按钮执行完成之后退出的Action</param>
    /// <param name="leftBtnExit">点击左按钮是否退出</param>
    /// <param name="rightBtnExit">点击右按钮是否退出</param>
    void SetToastButton(string? leftButtonContent = null, string? rightButtonContent = null,
        Action? leftAction = null, Action? rightAction = null, Action? exitAction = null, bool leftBtnExit = true,
        bool rightBtnExit = true);

    /// <summary>
    /// 配置Progress
    /// </summary>
    /// <param name="progressUnit">进度条显示的单位</param>
    /// <param name="progressContentPrefix">进度条显示的前缀</param>
    void SetToastProgress(string progressUnit, string? progressContentPrefix = null);

    /// <summary>
    /// 配置checkbox
    /// </summary>
    void SetToastCheckBox(string checkboxContent);

    /// <summary>
    /// 配置radioButton
    /// </summary>
    void SetToastRadioButton(string radioButtonContent);

    /// <summary>
    /// 配置常规Timeout
    /// </summary>
    void SetToastTimeout(int timeoutSeconds, bool autoReset = false);

    /// <summary>
    /// 配置Timeout时间，以及Timeout结束之后的处理
    /// </summary>
    /// <param name="timeoutAction">倒计时结束之后的Action</param>
    /// <param name="timeoutExit">倒计时结束之后是否退出，true退出时不会调用退出Action</param>
    void SetToastTimeout(int timeoutSeconds, Action timeoutAction, bool timeoutExit = true,
        bool autoReset = false);

    /// <summary>
    /// Style setters change only the single button named.
    /// </summary>
    void SetLeftToastButtonStyle(ToastButtonStyle style);

    void SetRightToastButtonStyle(ToastButtonStyle style);

    /// <summary>
    /// Caps the number of lines the body text wraps to.
    /// </summary>
    void SetContentMaxLines(int maxLines);

    /// <summary>
    /// Call when the toast closes so its timers and delegates are released.
    /// </summary>
    public void Dispose();
}
