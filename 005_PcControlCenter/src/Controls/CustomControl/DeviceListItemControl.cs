/*
 * A templated list item for one device. It shows the connection state through CommonStates visual
 * states and forwards taps on a template Grid named "FuncBtn" to ExCommand. Both ConnectState
 * changes and template application call UpdateVisualState. That method maps the state to a name,
 * using DeviceCursterType and SynergyStage to decide Connected and Error. It caches the result in
 * _currentState and calls GoToState only when the name changes. Pointer enter and exit on the
 * function grid overlay hover states, then restore the cached state.
 */
using System;
using System.Windows.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;

namespace PcControlCenter.Controls.CustomControl;

[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Connecting", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Connected", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Error", GroupName = "CommonStates")]
public class DeviceListItemControl : Control
{
    public static readonly DependencyProperty SynergyStageProperty = DependencyProperty.Register(
        nameof(SynergyStage), typeof(DeviceSynergyStage), typeof(DeviceListItemControl), new PropertyMetadata(null));

    /// <summary>
    /// The default message is read from resources once, when the static field initializes, and is
    /// shared by every instance that never sets ErrorMessage.
    /// </summary>
    public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register(
        nameof(ErrorMessage), typeof(string), typeof(DeviceListItemControl),
        new PropertyMetadata(ResourcesHelper.Resources("ConnectingError/Text")));

    public static readonly DependencyProperty DeviceCursterTypeProperty = DependencyProperty.Register(
        nameof(DeviceCursterType), typeof(DeviceListClusterType), typeof(DeviceListItemControl),
        new PropertyMetadata(default(DeviceListClusterType)));

    public static readonly DependencyProperty IdHashProperty = DependencyProperty.Register(
        nameof(IdHash), typeof(string), typeof(DeviceListItemControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty IconPathProperty = DependencyProperty.Register(
        nameof(IconPath), typeof(Uri), typeof(DeviceListItemControl), new PropertyMetadata(0));

    public static readonly DependencyProperty DeviceNameProperty = DependencyProperty.Register(
        nameof(DeviceName), typeof(string), typeof(DeviceListItemControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty ConnectStateProperty = DependencyProperty.Register(
        nameof(ConnectState), typeof(DeviceConnectState), typeof(DeviceListItemControl),
        new PropertyMetadata(DeviceConnectState.Disconnected, OnConnectStateChanged));

    public static readonly DependencyProperty IsRecentlyProperty = DependencyProperty.Register(
        nameof(IsRecently), typeof(bool), typeof(DeviceListItemControl), new PropertyMetadata(false));

    public static readonly DependencyProperty ExCommandProperty = DependencyProperty.Register(
        nameof(ExCommand), typeof(ICommand), typeof(DeviceListItemControl), new PropertyMetadata(null));

    public static readonly DependencyProperty IsControlCenterParameterProperty = DependencyProperty.Register(
        nameof(IsControlCenterParameter), typeof(bool), typeof(DeviceListItemControl), new PropertyMetadata(false));

    /// <summary>
    /// The template grid that receives the tap and hover handlers. Assign it only through
    /// FuncButton so that handlers are moved correctly.
    /// </summary>
    private Grid _funcButton;

    /// <summary>
    /// The name of the last state UpdateVisualState applied. The Connected and Error mappings can
    /// return it unchanged, and pointer exit returns to it. Hover states are applied without
    /// updating it.
    /// </summary>
    private string _currentState = "Normal";

    public DeviceListItemControl()
    {
        DefaultStyleKey = typeof(DeviceListItemControl);
    }

    private void DeviceListItemControl_Unloaded(object? sender, RoutedEventArgs e)
    {
        if (_funcButton != null)
        {
            _funcButton.Tapped -= OnFuncButtonTapped;
            _funcButton.PointerEntered -= OnFuncButtonPointerEntered;
            _funcButton.PointerExited -= OnFuncButtonPointerExited;
        }
    }

    public DeviceSynergyStage? SynergyStage
    {
        get => (DeviceSynergyStage)GetValue(SynergyStageProperty);
        set => SetValue(SynergyStageProperty, value);
    }

    public string ErrorMessage
    {
        get => (string)GetValue(ErrorMessageProperty);
        set => SetValue(ErrorMessageProperty, value);
    }


    public DeviceListClusterType DeviceCursterType
    {
        get => (DeviceListClusterType)GetValue(DeviceCursterTypeProperty);
        set => SetValue(DeviceCursterTypeProperty, value);
    }

    public string IdHash
    {
        get => (string)GetValue(IdHashProperty);
        set => SetValue(IdHashProperty, value);
    }

    public Uri IconPath
    {
        get => (Uri)GetValue(IconPathProperty);
        set => SetValue(IconPathProperty, value);
    }

    public string DeviceName
    {
        get => (string)GetValue(DeviceNameProperty);
        set => SetValue(DeviceNameProperty, value);
    }

    public DeviceConnectState ConnectState
    {
        get => (DeviceConnectState)GetValue(ConnectStateProperty);
        set => SetValue(ConnectStateProperty, value);
    }

    public bool IsRecently
    {
        get => (bool)GetValue(IsRecentlyProperty);
        set => SetValue(IsRecentlyProperty, value);
    }

    public ICommand? ExCommand
    {
        get => (ICommand)GetValue(ExCommandProperty);
        set => SetValue(ExCommandProperty, value);
    }

    public bool IsControlCenterParameter
    {
        get => (bool)GetValue(IsControlCenterParameterProperty);
        set => SetValue(IsControlCenterParameterProperty, value);
    }

    /// <summary>
    /// Detaches the handlers from the previous grid before attaching them to the new one. A
    /// re-applied template then does not leave the old grid firing, and the new grid is subscribed
    /// only once.
    /// </summary>
    public Grid FuncButton
    {
        get => _funcButton;
        set
        {
            if (_funcButton != null)
            {
                _funcButton.Tapped -= OnFuncButtonTapped;
                _funcButton.PointerEntered -= OnFuncButtonPointerEntered;
                _funcButton.PointerExited -= OnFuncButtonPointerExited;
            }

            _funcButton = value;
            if (_funcButton != null)
            {
                _funcButton.Tapped += OnFuncButtonTapped;
                _funcButton.PointerEntered += OnFuncButtonPointerEntered;
                _funcButton.PointerExited += OnFuncButtonPointerExited;
            }
        }
    }
    /// <summary>
    /// Returns from any hover state to the cached connection state, with transitions.
    /// </summary>
    private void OnFuncButtonPointerExited(object sender, PointerRoutedEventArgs e)
    {
        VisualStateManager.GoToState(this, _currentState, true);
    }

    /// <summary>
    /// Hover shows "PointerOver" unless the item is connecting. When connected, it then moves on to
    /// "ConnectedPinterOver", so a connected item ends in that state.
    /// </summary>
    private void OnFuncButtonPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        if (_currentState != "Connecting")
            VisualStateManager.GoToState(this, "PointerOver", true);
        if (_currentState == "Connected")
            VisualStateManager.GoToState(this, "ConnectedPinterOver", true);
    }

    /// <summary>
    /// The command receives IsControlCenterParameter as its parameter. With no command set, the tap
    /// does nothing.
    /// </summary>
    private void OnFuncButtonTapped(object? sender, TappedRoutedEventArgs e)
    {
        ExCommand?.Execute(IsControlCenterParameter);
    }

    protected override void OnApplyTemplate()
    {
        // FuncButton must be assigned before UpdateVisualState runs, because that method returns
        // early while FuncButton is null. If the template has no Grid named "FuncBtn", the as-cast
        // yields null and connection states never apply.
        FuncButton = GetTemplateChild("FuncBtn") as Grid;
        base.OnApplyTemplate();
        // An item whose template is applied while in Error starts from None instead. Setting the
        // property fires OnConnectStateChanged, and None maps to "Normal". The call on the next
        // line then finds _currentState already "Normal" and does not switch again.
        if (ConnectState == DeviceConnectState.Error)
            ConnectState = DeviceConnectState.None;
        UpdateVisualState(this, ConnectState);
    }

    /// <summary>
    /// Runs for every new ConnectState value. Before the template is applied, UpdateVisualState
    /// returns at once, and OnApplyTemplate catches up later.
    /// </summary>
    private static void OnConnectStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is DeviceListItemControl control
            && e.NewValue is DeviceConnectState connectState)
            UpdateVisualState(control, connectState);
    }

    private static void UpdateVisualState(DeviceListItemControl control, DeviceConnectState newState)
    {
        // With no template grid yet, there is nothing to update. OnApplyTemplate calls this again
        // once FuncBtn is found.
        if (control.FuncButton == null)
        {
            return;
        }

        LogDebug($"UpdateVisualState-->DeviceName:{control.DeviceName}\t newState：{newState}");

        // Disconnected, and any state without its own arm such as None, becomes "Normal".
        // Connected and Error are resolved by the helpers, which may keep the current name.
        string visualState = newState switch
        {
            DeviceConnectState.Disconnected => "Normal",
            DeviceConnectState.RequestConnect => "Connecting",
            DeviceConnectState.Connected => GetConnectedState(control.DeviceCursterType, control.SynergyStage,
                control._currentState),
            DeviceConnectState.Error => GetErrorState(control.DeviceCursterType, control._currentState),
            _ => "Normal"
        };
        LogDebug("visualState:" + visualState + ",control._currentState:" + control._currentState);
        // Skipping an unchanged name avoids a redundant GoToState. For example, a repeated
        // Connected that still maps to "Connecting" leaves the visual state as it is.
        if (control._currentState != visualState)
        {
            control._currentState = visualState;
            VisualStateManager.GoToState(control, control._currentState, false);
        }
    }

    /// <summary>
    /// Desktop smart-share items never show "Error": they keep whatever state they had, for example
    /// staying in "Connecting". Every other cluster type goes to "Error".
    /// </summary>
    private static string GetErrorState(DeviceListClusterType deviceCursterType, string _currentState)
    {
        if (deviceCursterType == DeviceListClusterType.ForSmartshareDesktop)
            return _currentState;
        return "Error";
    }

    /// <summary>
    /// Three cluster types each need one synergy flag before showing "Connected": PhoneScreen for
    /// smart-share desktop, NetCollab for hotspot and PadShare for keyboard-mouse share. A hotspot
    /// item without NetCollab, or with a null SynergyStage (the `?.` comparison gives false), keeps
    /// its current name. Every other cluster type is "Connected" at once.
    /// </summary>
    private static string GetConnectedState(DeviceListClusterType deviceCursterType, DeviceSynergyStage synergyStage,
        string _currentState)
    {
        LogDebug($"GetConnectedState,deviceCursterType:{deviceCursterType},synergyStage:{synergyStage},_currentState:{_currentState}");
        if (deviceCursterType == DeviceListClusterType.ForSmartshareDesktop)
            if (synergyStage?.HasState(DeviceSynergyState.PhoneScreen) == true)
                return "Connected";
            else
                return _currentState;
        if (deviceCursterType == DeviceListClusterType.ForHotSpot)
            if (synergyStage?.HasState(DeviceSynergyState.NetCollab) == true)
                return "Connected";
            else
                return _currentState;
        if (deviceCursterType == DeviceListClusterType.ForKeyboardMouseShare)
            if (synergyStage?.HasState(DeviceSynergyState.PadShare) == true)
                return "Connected";
            else
                return _currentState;

        return "Connected";
    }

    /// <summary>
    /// Prefixes each message with the control-center log tag and "--&gt;" so these entries can be
    /// told apart in the shared debug log.
    /// </summary>
    private static void LogDebug(string message)
    {
        LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
    }
}
