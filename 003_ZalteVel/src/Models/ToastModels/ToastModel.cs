/*
 * View model for a single toast popup. Its bindable properties raise change notifications, and the
 * text setters derive visibility flags from whether the text is empty. The explicit IToastModel
 * setup methods compute widths and margins from NotifyType and the icon, so NotifyType must be set
 * before them. Button and close commands wrap the caller's actions, and an optional timer can run
 * a timeout action and then close the toast. Dispose tears down that timer.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZalteVel.Helper;
using static ZalteVel.Helper.EnumDefinition;
using Timer = System.Timers.Timer;

namespace ZalteVel.Models.ToastModels;

/// <summary>
/// 统一气泡窗
/// </summary>
public class ToastModel : ObservableObject, IToastModel, IDisposable
{
    #region Fields
    /// <summary>
    /// These layout constants feed the width calculations in SetToastMain and SetToastProgress.
    /// </summary>
    private readonly int _pageLeftMargin = 20;
    private readonly int _pageRightMargin = 20;
    private readonly int _pageIconWidth = 40;
    private readonly int _pageIconToTitle = 8;
    private readonly int _textWrapTrimMargin = 2;
    private NotifyToastType _notifyType;
    /// <summary>
    /// With the default width of 328, long content gets a text width of 328-20-20-2 = 286, and
    /// general content with an icon gets 328-20-20-(40+8)-2 = 238.
    /// </summary>
    private int _popupPageWidth = 328;
    /// <summary>
    /// This starting value holds only until SetToastMain recalculates it.
    /// </summary>
    private int _textWidth = 204;
    /// <summary>
    /// SetToastProgress adjusts this relative to its current value. Without an icon it becomes
    /// 240+40-2 = 278, and with one 240-2 = 238.
    /// </summary>
    private int _progressBarWidth = 240;
    private string _content = "";
    private string _leftButtonContent = "";
    private string _rightButtonContent = "";
    private ICommand? _closeCommand;
    private Uri? _icon;
    private bool _iconVisibility;
    private string _title = "";
    private bool _titleVisibility;
    private bool _contentVisibility;
    private bool _leftButtonVisibility;
    private bool _rightButtonVisibility;
    private bool _buttonPanelVisibility;
    private ICommand? _leftCommand;
    private ICommand? _rightCommand;
    protected Timer? _timeoutTick;
    private int _contentMaxHeight = 114;//95*1.2
    private double _progressCurValue;
    private double _progressTotalValue;
    private double _progressBarValue;
    private string _progressUnit;
    private string? _progressContentPrefix;
    private string? _checkboxContent;
    private bool _checkboxChecked;
    /// <summary>
    /// Defaults to true, so a timeout closes the toast unless the four-argument SetToastTimeout
    /// turns this off.
    /// </summary>
    private bool _timeoutExit = true;
    private int _minContentHeight = 40;//33.33*1.2
    private int _maxLines;
    private CornerRadius _checkBoxCornerRadius = new(1);
    private Thickness _contentMargin = new(0, 20, 0, 20);
    private Thickness _pregressMargin = new(0, 4, 0, 0);
    private Thickness _checkBoxMargin = new(0, 4, 0, 0);
    private VerticalAlignment _imageVerticalAlignment = VerticalAlignment.Top;
    private ToastButtonStyle _leftButtonStyle;
    private ToastButtonStyle _rightButtonStyle = ToastButtonStyle.kBlueWhiteButton;

    #endregion

    #region Properties

    public NotifyToastType NotifyType
    {
        get => _notifyType;
        set => SetProperty(ref _notifyType, value);
    }

    public int PopupPageWidth
    {
        get => _popupPageWidth;
        set => SetProperty(ref _popupPageWidth, value);
    }

    public ICommand? CloseCommand
    {
        get => _closeCommand;
        set => SetProperty(ref _closeCommand, value);
    }

    public Uri? Icon
    {
        get => _icon;
        // Setting null hides the icon, because the visibility flag is always recomputed from the
        // stored value.
        set
        {
            SetProperty(ref _icon, value);
            IconVisibility = _icon != null;
        }
    }

    public bool IconVisibility
    {
        get => _iconVisibility;
        set => SetProperty(ref _iconVisibility, value);
    }

    public int TextWidth
    {
        get => _textWidth;
        set => SetProperty(ref _textWidth, value);
    }

    public int ProgressWidth
    {
        get => _progressBarWidth;
        set => SetProperty(ref _progressBarWidth, value);
    }

    public string Title
    {
        get => _title;
        set
        {
            SetProperty(ref _title, value);
            // Both a null and an empty title hide the title.
            TitleVisibility = _title?.Length > 0;
        }
    }

    public bool TitleVisibility
    {
        get => _titleVisibility;
        set => SetProperty(ref _titleVisibility, value);
    }

    public string Content
    {
        get => _content;
        set
        {
            SetProperty(ref _content, value);
            ContentVisibility = _content?.Length > 0;
        }
    }

    public bool ContentVisibility
    {
        get => _contentVisibility;
        set => SetProperty(ref _contentVisibility, value);
    }

    public string LeftButtonContent
    {
        get => _leftButtonContent;
        set
        {
            // The panel flag is recomputed from both button flags, so either setter can run first
            // and the panel still shows when at least one button has text.
            SetProperty(ref _leftButtonContent, value);
            LeftButtonVisibility = _leftButtonContent?.Length > 0;
            ButtonPanelVisibility = LeftButtonVisibility || RightButtonVisibility;
        }
    }

    public bool LeftButtonVisibility
    {
        get => _leftButtonVisibility;
        set => SetProperty(ref _leftButtonVisibility, value);
    }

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

    public bool RightButtonVisibility
    {
        get => _rightButtonVisibility;
        set => SetProperty(ref _rightButtonVisibility, value);
    }

    public bool ButtonPanelVisibility
    {
        get => _buttonPanelVisibility;
        set => SetProperty(ref _buttonPanelVisibility, value);
    }

    public ICommand? LeftCommand
    {
        get => _leftCommand;
        set => SetProperty(ref _leftCommand, value);
    }

    public ICommand? RightCommand
    {
        get => _rightCommand;
        set => SetProperty(ref _rightCommand, value);
    }

    public int ContentMaxHeight
    {
        get => _contentMaxHeight;
        set => SetProperty(ref _contentMaxHeight, value);
    }

    public double ProgressCurValue
    {
        get => _progressCurValue;
        set => SetProperty(ref _progressCurValue, value);
    }

    public double ProgressTotalValue
    {
        get => _progressTotalValue;
        set => SetProperty(ref _progressTotalValue, value);
    }

    public double ProgressBarValue
    {
        get => _progressBarValue;
        set => SetProperty(ref _progressBarValue, value);
    }

    public string ProgressUnit
    {
        get => _progressUnit;
        set => SetProperty(ref _progressUnit, value);
    }

    public string? ProgressContentPrefix
    {
        get => _progressContentPrefix;
        set => SetProperty(ref _progressContentPrefix, value);
    }

    public string? CheckboxContent
    {
        get => _checkboxContent;
        set => SetProperty(ref _checkboxContent, value);
    }

    public bool CheckboxChecked
    {
        get => _checkboxChecked;
        set => SetProperty(ref _checkboxChecked, value);
    }

    public int MinContentHeight
    {
        get => _minContentHeight;
        set => SetProperty(ref _minContentHeight, value);
    }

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

    public Thickness ContentMargin
    {
        get => _contentMargin;
        set => SetProperty(ref _contentMargin, value);
    }

    public Thickness ProgressMargin
    {
        get => _pregressMargin;
        set => SetProperty(ref _pregressMargin, value);
    }

    public Thickness CheckBoxMargin
    {
        get => _checkBoxMargin;
        set => SetProperty(ref _checkBoxMargin, value);
    }

    public VerticalAlignment ImageVerticalAlignment
    {
        get => _imageVerticalAlignment;
        set => SetProperty(ref _imageVerticalAlignment, value);
    }

    public Action? LeftBtnAction { get; set; }

    public Action? RightBtnAction { get; set; }

    public Action? CloseBtnAction { get; set; }

    public Action? TimeoutAction { get; set; }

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

    #endregion
    public ToastModel()
    {
    }

    #region Public Methods

    /// <summary>
    /// Replaces CloseCommand. If SetToastButton runs afterwards, its CloseCommand replaces this one
    /// and also runs the exit action. If this runs afterwards, the exit action is no longer part of
    /// CloseCommand.
    /// </summary>
    public void SetToastCloseAction(Action closeAction)
    {
        CloseBtnAction = () =>
        {
            // Stopping the timer first keeps a pending or auto-resetting timeout from firing once
            // the toast is closing.
            _timeoutTick?.Stop();
            closeAction();
        };
        CloseCommand = new RelayCommand(CloseBtnAction);
    }

    void IToastModel.SetToastMain(string title, string content, Uri? contentIconPath, VerticalAlignment alignment)
    {
        Title = title;
        Content = content;
        // A null path leaves any earlier icon in place rather than clearing it.
        if (contentIconPath != null)
        {
            Icon = contentIconPath;
            ImageVerticalAlignment = alignment;
        }

        // The width is computed after Icon is assigned, so IconVisibility already reflects the new
        // icon. Long content never reserves icon space, which gives 286 at the default width.
        if (NotifyType == NotifyToastType.LongContentType)
            TextWidth = PopupPageWidth - _pageLeftMargin -
                        _pageRightMargin - _textWrapTrimMargin;
        else
            TextWidth = PopupPageWidth - _pageLeftMargin -
                        _pageRightMargin - (IconVisibility ? _pageIconWidth + _pageIconToTitle : 0) - _textWrapTrimMargin;
    }

    void IToastModel.SetContentMaxLines(int maxLines)
    {
        MaxLines = maxLines;
    }

    void IToastModel.SetToastButton(string leftButtonContent, string rightButtonContent,
        Action? leftAction, Action? rightAction,
        Action exitAction, bool leftBtnExit, bool rightBtnExit)
    {
        LeftButtonContent = leftButtonContent;
        RightButtonContent = rightButtonContent;

        // Only GeneralType with at least one button, or LongContentType, changes the margin. Other
        // types keep the default top margin of 20.
        if (NotifyType == NotifyToastType.GeneralType)
        {
            //align content to center when no button
            if (leftButtonContent?.Length > 0 || rightButtonContent?.Length > 0)
                ContentMargin = new Thickness(0, 32, 0, 20);
        }
        else if (NotifyType == NotifyToastType.LongContentType)
            // no icon for long content
            ContentMargin = new Thickness(0, 24, 0, 20);

        // Runs the exit action first and then CloseBtnAction. CloseBtnAction is read when the
        // command executes, so SetToastCloseAction may come later without being missed.
        CloseCommand = new RelayCommand(() =>
        {
            exitAction?.Invoke();
            CloseBtnAction?.Invoke();
        });

        LeftCommand = new RelayCommand(() =>
        {
            // The action is stored and invoked on each click. When the exit flag is set, the same
            // close path as the close button follows.
            LeftBtnAction = leftAction;
            LeftBtnAction?.Invoke();
            if (leftBtnExit)
                CloseBtnAction?.Invoke();
        });

        RightCommand = new RelayCommand(() =>
        {
            RightBtnAction = rightAction;
            RightBtnAction?.Invoke();
            if (rightBtnExit)
                CloseBtnAction?.Invoke();
        });
    }

    void IToastModel.SetToastProgress(string progressUnit, string progressContentPrefix)
    {
        // A null unit leaves every progress setting unchanged.
        if (progressUnit == null) return;
        ProgressContentPrefix = progressContentPrefix;
        ProgressUnit = progressUnit;
        // The adjustment is relative to the current width, so each further call shrinks it by
        // another 2, and adds 40 more when there is no icon.
        if (Icon == null)
            ProgressWidth += _pageIconWidth;
        ProgressWidth -= _textWrapTrimMargin;
    }

    void IToastModel.SetToastCheckBox(string checkboxContent)
    {
        SetToastCheckBoxRadioButton(checkboxContent, 1);
    }

    void IToastModel.SetToastRadioButton(string radioButtonContent)
    {
        // The corner radius of 10 gives the radio button its rounded look. The checkbox uses 1.
        SetToastCheckBoxRadioButton(radioButtonContent, 10);
        CheckBoxMargin = new Thickness(0, 10, 0, 0);
    }

    private void SetToastCheckBoxRadioButton(string content, int cornerRadius)
    {
        if (content == null) return;
        CheckboxContent = content;
        CheckBoxCornerRadius = new CornerRadius(cornerRadius);
    }

    /// <summary>
    /// The interval is timeoutSeconds*1000 milliseconds, so 5 gives 5000. A value of 0 or less
    /// makes the Timer constructor throw an ArgumentException.
    /// </summary>
    public void SetToastTimeout(int timeoutSeconds, bool autoReset = false)
    {
        _timeoutTick = new Timer(timeoutSeconds * 1000);
        _timeoutTick.AutoReset = autoReset;
        _timeoutTick.Enabled = true;
        _timeoutTick.Elapsed += _timeoutTick_Elapsed;
        _timeoutTick.Start();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the timeout action and close
    /// command run off the UI thread.
    /// </summary>
    private void _timeoutTick_Elapsed(object? sender, ElapsedEventArgs e)
    {
        TimeoutAction?.Invoke();
        // CloseCommand is read when the timer fires, so the latest command set by
        // SetToastCloseAction or SetToastButton is the one that runs.
        if (_timeoutExit)
            CloseCommand?.Execute(null);
    }

    public void SetToastTimeout(int timeoutSeconds, Action timeoutAction, bool timeoutExit, bool autoReset = false)
    {
        // The action and exit flag are assigned after the timer starts. This is fine because the
        // Elapsed handler only reads them when it fires.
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

    public void Dispose()
    {
        // The null check lets Dispose be called repeatedly, or when no timeout was ever set.
        if (_timeoutTick == null) return;
        _timeoutTick.Enabled = false;
        // The handler is detached before disposal, so nothing calls back into this model
        // afterwards.
        _timeoutTick.Elapsed -= _timeoutTick_Elapsed;
        _timeoutTick.Dispose();
        _timeoutTick = null;
    }

    #endregion
}
