/*
 * Backs a configurable popup toast. Callers set its type, then fill in the main text, buttons,
 * progress, checkbox or radio button and timeout through the SetToast methods, and the view binds
 * to the resulting properties. Visibility flags are recomputed whenever their source text or icon
 * is set. Text and progress widths are computed from PopupPageWidth minus fixed margins at the
 * moment those methods run. The close, button and timeout paths all lead into CloseBtnAction,
 * which SetToastCloseAction installs, and a System.Timers.Timer drives auto-close until Dispose
 * detaches and releases it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using System;
using System.Windows.Input;
using Timer = System.Timers.Timer;
using ToastButtonStyle = PcControlCenter.Helper.EnumDefinition.ToastButtonStyle;

namespace PcControlCenter.Models.ToastModels;

public class ToastModel : ObservableObject, IToastModel, IDisposable
{
    /// <summary>
    /// These are fixed layout widths in pixels, subtracted from PopupPageWidth when SetToastMain
    /// and SetToastProgress compute TextWidth and ProgressWidth.
    /// </summary>
    private readonly int _pageLeftMargin = 20;
    private readonly int _pageRightMargin = 20;
    private readonly int _pageIconWidth = 40;
    private readonly int _pageIconToTitle = 8;
    private readonly int _textWrapTrimMargin = 2;
    /// <summary>
    /// These are starting sizes: TextWidth stays 204 and ProgressWidth stays 240 until SetToastMain
    /// and SetToastProgress adjust them.
    /// </summary>
    private int _popupPageWidth = 328;
    private int _textWidth = 204;
    private int _progressBarWidth = 240;
    private int _contentMaxHeight = 114;
    private EnumDefinition.NotifyToastType _notifyType;
    private ICommand _closeCommand;
    private Uri _icon;
    private bool _iconVisibility;
    private bool _titleVisibility;
    private string _content;
    private bool _contentVisibility;
    private string _leftButtonContent;
    private bool _leftButtonVisibility;
    private string _rightButtonContent;
    private bool _rightButtonVisibility;
    private bool _buttonPanelVisibility;
    private string _title;
    private ICommand _leftCommand;
    private ICommand _rightCommand;
    /// <summary>
    /// This is true by default, so a timeout closes the toast unless the four-argument
    /// SetToastTimeout turns it off.
    /// </summary>
    private bool _timeoutExit = true;
    protected Timer _timeoutTick;
    private double _progressCurValue;
    private double _progressTotalValue;
    private double _progressBarValue;
    private string _progressUnit;
    private string _progressContentPrefix;
    private string _checkboxContent;
    private bool _checkboxChecked;
    private int _minContentHeight = 40;
    private int _maxLines;
    private CornerRadius _checkBoxCornerRadius = new(1);
    private Thickness _contentMargin = new(0, 20, 0, 20);
    private Thickness _pregressMargin = new(0, 4, 0, 0);
    private Thickness _checkBoxMargin = new(0, 4, 0, 0);
    private VerticalAlignment _imageVerticalAlignment = VerticalAlignment.Center;
    private ToastButtonStyle _leftButtonStyle;
    private ToastButtonStyle _rightButtonStyle = ToastButtonStyle.kBlueWhiteButton;

    /// <summary>
    /// 提示窗类型
    /// </summary>
    public EnumDefinition.NotifyToastType NotifyType
    {
        get => _notifyType;
        set => SetProperty(ref _notifyType, value);
    }

    /// <summary>
    /// 提示窗宽度
    /// </summary>
    public int PopupPageWidth
    {
        get => _popupPageWidth;
        set => SetProperty(ref _popupPageWidth, value);
    }

    /// <summary>
    /// 关闭命令
    /// </summary>
    public ICommand CloseCommand
    {
        get => _closeCommand;
        set => SetProperty(ref _closeCommand, value);
    }

    /// <summary>
    /// 图标
    /// </summary>
    public Uri Icon
    {
        get => _icon;
        set
        {
            SetProperty(ref _icon, value);
            // Visibility tracks whether an icon is set, and SetToastMain reads this flag when
            // deciding whether to reserve room for the icon.
            IconVisibility = _icon is not null;
        }
    }

    /// <summary>
    /// 图标是否显示
    /// </summary>
    public bool IconVisibility
    {
        get => _iconVisibility;
        set => SetProperty(ref _iconVisibility, value);
    }

    /// <summary>
    /// 正文宽度
    /// </summary>
    public int TextWidth
    {
        get => _textWidth;
        set => SetProperty(ref _textWidth, value);
    }

    /// <summary>
    /// 进度条宽度
    /// </summary>
    public int ProgressWidth
    {
        get => _progressBarWidth;
        set => SetProperty(ref _progressBarWidth, value);
    }


    /// <summary>
    /// 标题内容
    /// </summary>
    public string Title
    {
        get => _title;
        set
        {
            SetProperty(ref _title, value);
            // The null-conditional comparison is false for null as well as for an empty string, so
            // only a non-empty title is shown.
            TitleVisibility = _title?.Length > 0;
        }
    }

    /// <summary>
    /// 标题是否显示
    /// </summary>
    public bool TitleVisibility
    {
        get => _titleVisibility;
        set => SetProperty(ref _titleVisibility, value);
    }

    /// <summary>
    /// 正文内容
    /// </summary>
    public string Content
    {
        get => _content;
        set
        {
            SetProperty(ref _content, value);
            ContentVisibility = _content?.Length > 0;
        }
    }

    /// <summary>
    /// 正文是否显示
    /// </summary>
    public bool ContentVisibility
    {
        get => _contentVisibility;
        set => SetProperty(ref _contentVisibility, value);
    }

    /// <summary>
    /// 左键内容
    /// </summary>
    public string LeftButtonContent
    {
        get => _leftButtonContent;
        set
        {
            SetProperty(ref _leftButtonContent, value);
            LeftButtonVisibility = _leftButtonContent?.Length > 0;
            // The panel is shown when either button has text. Both button setters recompute it, so
            // the order in which the two are set does not matter.
            ButtonPanelVisibility = LeftButtonVisibility || RightButtonVisibility;
        }
    }

    /// <summary>
    /// 左键是否显示
    /// </summary>
    public bool LeftButtonVisibility
    {
        get => _leftButtonVisibility;
        set => SetProperty(ref _leftButtonVisibility, value);
    }

    /// <summary>
    /// 右键内容
    /// </summary>
    public string RightButtonContent
    {
        get => _rightButtonContent;
        set
        {
            SetProperty(ref _rightButtonContent, value);
            RightButtonVisibility = _rightButtonContent?.Length > 0;
            ButtonPanelVisibility = LeftButtonVisibility || RightButtonVisibility;
        }
    }

    /// <summary>
    /// 右键是否显示
    /// </summary>
    public bool RightButtonVisibility
    {
        get => _rightButtonVisibility;
        set => SetProperty(ref _rightButtonVisibility, value);
    }

    /// <summary>
    /// 按钮区域是否显示
    /// </summary>
    public bool ButtonPanelVisibility
    {
        get => _buttonPanelVisibility;
        set => SetProperty(ref _buttonPanelVisibility, value);
    }

    /// <summary>
    /// 左键命令
    /// </summary>
    public ICommand LeftCommand
    {
        get
        {
            // When no command has been assigned, the getter builds one lazily from LeftBtnAction
            // and caches it; an explicit assignment, such as the one SetToastButton makes, takes
            // precedence.
            if (_leftCommand == null && LeftBtnAction != null)
            {
                _leftCommand = new RelayCommand(LeftBtnAction);
            }
            return _leftCommand;
        }
        set => SetProperty(ref _leftCommand, value);
    }

    /// <summary>
    /// 右键命令
    /// </summary>
    public ICommand RightCommand
    {
        get
        {
            if (_rightCommand == null && RightBtnAction != null)
            {
                _rightCommand = new RelayCommand(RightBtnAction);
            }
            return _rightCommand;
        }
        set => SetProperty(ref _rightCommand, value);
    }

    /// <summary>
    /// 正文最大高度
    /// </summary>
    public int ContentMaxHeight
    {
        get => _contentMaxHeight;
        set => SetProperty(ref _contentMaxHeight, value);
    }

    /// <summary>
    /// 进度条当前值
    /// </summary>
    public double ProgressCurValue
    {
        get => _progressCurValue;
        set => SetProperty(ref _progressCurValue, value);
    }

    /// <summary>
    /// 进度条总值
    /// </summary>
    public double ProgressTotalValue
    {
        get => _progressTotalValue;
        set => SetProperty(ref _progressTotalValue, value);
    }

    /// <summary>
    /// 进度条当前百分比（1 - 100）
    /// </summary>
    public double ProgressBarValue
    {
        get => _progressBarValue;
        set => SetProperty(ref _progressBarValue, value);
    }

    /// <summary>
    /// 进度条单位后缀
    /// </summary>
    public string ProgressUnit
    {
        get => _progressUnit;
        set => SetProperty(ref _progressUnit, value);
    }

    /// <summary>
    /// 进度条单位前缀
    /// </summary>
    public string ProgressContentPrefix
    {
        get => _progressContentPrefix;
        set => SetProperty(ref _progressContentPrefix, value);
    }

    /// <summary>
    /// 复选框内容
    /// </summary>
    public string CheckboxContent
    {

        get => _checkboxContent;
        set => SetProperty(ref _checkboxContent, value);
    }

    /// <summary>
    /// 复选框是否选中
    /// </summary>
    public bool CheckboxChecked
    {
        get => _checkboxChecked;
        set
        {
            // SetProperty returns true only on an actual change, so CheckboxChangedAction fires
            // once per toggle and not when the same value is assigned again.
            if (SetProperty(ref _checkboxChecked, value))
            {
                CheckboxChangedAction?.Invoke(value);
            }
        }
    }

    /// <summary>
    /// 正文高度
    /// </summary>
    public int MinContentHeight
    {
        get => _minContentHeight;
        set => SetProperty(ref _minContentHeight, value);
    }

    /// <summary>
    /// 正文行数
    /// </summary>
    public int MaxLines
    {
        get => _maxLines;
        set => SetProperty(ref _maxLines, value);
    }

    public CornerRadius CheckBoxCornerRadius
    {
        get => _checkBoxCornerRadius;
        set => SetProperty(ref _checkBoxCornerRadius, value);
    }

    /// <summary>
    /// 正文边距
    /// </summary>
    public Thickness ContentMargin
    {
        get => _contentMargin;
        set => SetProperty(ref _contentMargin, value);
    }


    /// <summary>
    ///  进度条边距
    /// </summary>
    public Thickness ProgressMargin
    {
        get => _pregressMargin;
        set => SetProperty(ref _pregressMargin, value);
    }

    /// <summary>
    /// 复选框/单选框边距
    /// </summary>
    public Thickness CheckBoxMargin
    {
        get => _checkBoxMargin;
        set => SetProperty(ref _checkBoxMargin, value);
    }

    /// <summary>
    /// 图片默认对齐方式
    /// </summary>
    public VerticalAlignment ImageVerticalAlignment
    {
        get => _imageVerticalAlignment;
        set => SetProperty(ref _imageVerticalAlignment, value);
    }


    /// <summary>
    /// 左键绑定函数
    /// </summary>
    public Action LeftBtnAction { get; set; }

    /// <summary>
    /// 右键绑定函数
    /// </summary>
    public Action RightBtnAction { get; set; }

    /// <summary>
    /// 关闭按钮操作
    /// </summary>
    public Action CloseBtnAction { get; set; }

    /// <summary>
    /// 超时退出模式设置
    /// </summary>
    public Action TimeoutAction { get; set; }
    public Action<bool> CheckboxChangedAction { get; set; }

    public ToastButtonStyle LeftButtonStyle
    {
        get => _leftButtonStyle;
        set => SetProperty(ref _leftButtonStyle, value);
    }

    public ToastButtonStyle RightButtonStyle
    {
        get => _rightButtonStyle;
        set => SetProperty(ref _rightButtonStyle, value);
    }

    public ToastModel()
    {

    }

    public void SetToastCloseAction(Action closeAction)
    {
        // This wraps the caller's close logic so that any pending timeout stops first; the button,
        // close and timeout paths all call this delegate.
        CloseBtnAction = delegate
        {
            _timeoutTick?.Stop();
            closeAction.Invoke();
        };
        // SetToastButton later replaces CloseCommand, so calling this method after SetToastButton
        // drops that method's exitAction.
        CloseCommand = new RelayCommand(CloseBtnAction);
    }

    /// <summary>
    /// 设置正文内容
    /// </summary>
    public void SetToastMain(string title, string content, Uri contentIconPath = null, VerticalAlignment alignment = VerticalAlignment.Center)
    {
        Icon = contentIconPath;
        Title = title;
        Content = content;
        if (contentIconPath != null)
        {
            ImageVerticalAlignment = alignment;
        }
        // With the default width 328, an icon gives 328 - 20 - 20 - (40 + 8) - 2 = 238 and no icon
        // gives 286. LongContentType always gives 286 because it never reserves icon space.
        // IconVisibility is read here, so Icon must be set first, as done above, and later changes
        // to PopupPageWidth do not recompute the result.
        if (NotifyType == EnumDefinition.NotifyToastType.LongContentType)
        {
            TextWidth = PopupPageWidth - _pageLeftMargin - _pageRightMargin - _textWrapTrimMargin;
        }
        else
        {
            TextWidth = PopupPageWidth - _pageLeftMargin - _pageRightMargin -
                (IconVisibility ? _pageIconWidth + _pageIconToTitle : 0) - _textWrapTrimMargin;
        }
    }
    /// <summary>
    /// This explicit interface implementation is reachable only through an IToastModel reference.
    /// </summary>
    void IToastModel.SetContentMaxLines(int maxLines)
    {
        MaxLines = maxLines;
    }

    /// <summary>
    /// 设置按钮区域
    /// </summary>
    public void SetToastButton(string leftButtonContent,
        string rightButtonContent, Action leftAction = null, Action rightAction = null, Action exitAction = null, bool leftBtnExit = true, bool rightBtnExit = true)
    {
        LeftButtonContent = leftButtonContent;
        RightButtonContent = rightButtonContent;
        if (NotifyType == EnumDefinition.NotifyToastType.ConfirmType)
        {
            // For ConfirmType, the top margin grows to 32 only when at least one button has text.
            // LongContentType always gets 24, and other types keep the default 20.
            if (leftButtonContent?.Length > 0 || rightButtonContent?.Length > 0)
            {
                ContentMargin = new Thickness(0, 32, 0, 20);
            }
        }
        else if (NotifyType == EnumDefinition.NotifyToastType.LongContentType)
        {
            ContentMargin = new Thickness(0, 24, 0, 20);
        }
        // This runs exitAction before the shared close. CloseBtnAction is read when the command
        // executes, so SetToastCloseAction must have set it by then.
        CloseCommand = new RelayCommand(delegate
        {
            exitAction?.Invoke();
            CloseBtnAction();
        });
        LeftCommand = new RelayCommand(delegate
        {
            // The action is stored into LeftBtnAction only when the button is pressed and is then
            // run; with leftBtnExit the toast closes afterwards.
            LeftBtnAction = leftAction;
            LeftBtnAction?.Invoke();
            if (leftBtnExit)
            {
                CloseBtnAction();
            }
        });
        RightCommand = new RelayCommand(delegate
        {
            RightBtnAction = rightAction;
            RightBtnAction?.Invoke();
            if (rightBtnExit)
            {
                CloseBtnAction();
            }
        });
    }

    public void SetToastProgress(string progressUnit, string progressContentPrefix)
    {
        // A null unit leaves all progress settings untouched, and the prefix is applied only
        // together with a unit.
        if (progressUnit != null)
        {
            ProgressContentPrefix = progressContentPrefix;
            ProgressUnit = progressUnit;
            if (Icon == null)
            {
                // Without an icon the bar takes over the icon's 40 pixels, so the default 240
                // becomes 280 and then 278 after the trim margin; with an icon it ends at 238. The
                // change is relative to the current width, so each call shifts it again.
                ProgressWidth += _pageIconWidth;
            }
            ProgressWidth -= _textWrapTrimMargin;
        }
    }


    /// <summary>
    /// 设置复选框区域
    /// </summary>
    public void SetToastCheckBox(string checkboxContent)
    {
        SetToastCheckBoxRadioButton(checkboxContent, 1);
    }

    void IToastModel.SetToastRadioButton(string radioButtonContent)
    {
        SetToastCheckBoxRadioButton(radioButtonContent, 10);
        // The margin is applied even when the content is null, although the content and corner
        // radius are then left unchanged.
        CheckBoxMargin = new Thickness(0, 10, 0, 0);
    }

    private void SetToastCheckBoxRadioButton(string content, int cornerRadius)
    {
        if (content != null)
        {
            CheckboxContent = content;
            CheckBoxCornerRadius = new(cornerRadius);
        }
    }

    /// <summary>
    /// 设置过期自动退出
    /// </summary>
    public void SetToastTimeout(int timeoutSeconds, bool autoReset = false)
    {
        //第一个参数的单位是毫秒，这里转化成秒
        _timeoutTick = new Timer(timeoutSeconds * 1000);
        // The interval set above is timeoutSeconds times 1000 milliseconds, so 5 gives 5000; a
        // zero or negative value makes the Timer constructor throw ArgumentException.
        _timeoutTick.AutoReset = autoReset;     //设置是执行一次（false）还是一直执行(true)
        _timeoutTick.Enabled = true;     //是否执行System.Timers.Timer.Elapsed事件
        // Elapsed is raised on a thread-pool thread, so TimeoutAction and the close command run
        // off the UI thread.
        _timeoutTick.Elapsed += _timeoutTick_Elapsed;
        _timeoutTick.Start();
    }

    private void _timeoutTick_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // TimeoutAction runs before the close. With autoReset true, the close delegate from
        // SetToastCloseAction stops the timer, so repeated firing ends once the toast closes.
        TimeoutAction?.Invoke();
        if (_timeoutExit)
        {
            CloseCommand?.Execute(null);
        }
    }

    public void SetToastTimeout(int timeoutSeconds, Action timeoutAction, bool timeoutExit = true, bool autoReset = false)
    {
        // This starts the timer, then records the action and whether firing should close the
        // toast; both values are read only when Elapsed fires.
        SetToastTimeout(timeoutSeconds, autoReset);
        TimeoutAction = timeoutAction;
        _timeoutExit = timeoutExit;
    }

    public void SetLeftToastButtonStyle(ToastButtonStyle style)
    {
        LeftButtonStyle = style;
    }

    public void SetRightToastButtonStyle(ToastButtonStyle style)
    {
        RightButtonStyle = style;
    }

    /// <summary>
    /// 暂停计时器计时
    /// </summary>
    public void StopTimer()
    {
        // This stops counting without releasing the timer; Dispose is what releases it.
        _timeoutTick?.Stop();
    }

    public void Dispose()
    {
        // Dispose disables the timer, unsubscribes the handler and disposes it, then nulls the
        // field so that a second Dispose and the null-conditional Stop calls do nothing.
        if (_timeoutTick != null)
        {
            _timeoutTick.Enabled = false;
            _timeoutTick.Elapsed -= _timeoutTick_Elapsed;
            _timeoutTick.Dispose();
            _timeoutTick = null;
        }
    }
}
