/*
 * A button that reflects a device's current synergy stage as a named visual state in its template.
 * Two paths drive the same mapping. One is the Device change callback; the other is
 * OnApplyTemplate, which re-applies the state once template parts exist, in case the callback ran
 * before the template was loaded. Each path reads Device.CurDeviceSynergyStage.State and hands it
 * to UpdateVisualState, which picks a state name and switches to it without transitions.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Controls.CustomControl;
[TemplateVisualState(Name = "Common", GroupName = "ElectricStates")]
[TemplateVisualState(Name = "LowPower", GroupName = "ElectricStates")]
[TemplateVisualState(Name = "Charging", GroupName = "ElectricStates")]
[TemplateVisualState(Name = "CameraSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "ScreenSynergySynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "PhoneCallSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "SubScreenCloneSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "PadShareSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "PadCastCloneSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "PadCastExtendSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "TVCastCloneSynergy", GroupName = "SynergyStates")]
[TemplateVisualState(Name = "TVCastExtendSynergy", GroupName = "SynergyStates")]
public sealed class DeviceControl : Button
{
    public static readonly DependencyProperty DeviceProperty = DependencyProperty.Register(
        nameof(Device), typeof(DeviceModel), typeof(DeviceControl),
        new PropertyMetadata(null, OnDevicePropertyChanged));
    
    public DeviceModel Device
    {
        get => (DeviceModel)GetValue(DeviceProperty);
        set => SetValue(DeviceProperty, value);
    }

    private static void OnDevicePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        DeviceControl control = (DeviceControl)d;
        // If Device is set to null, nothing runs here, so the control keeps whatever visual state
        // it last had.
        if (e.NewValue is DeviceModel dm)
        {
            UpdateVisualState(dm.CurDeviceSynergyStage.State, control);
        }
    }
    
    /// <summary>
    /// Maps each synergy state to one template state name. PadScreenClone shares
    /// "SubScreenCloneSynergy" with SubScreenClone. None and any value without its own case fall to
    /// "Normal".
    /// </summary>
    private static void UpdateVisualState(DeviceSynergyState CurDeviceSynergyStage, DeviceControl control)
    {
        string state;
        switch (CurDeviceSynergyStage)
        {
            case DeviceSynergyState.None:
                state = "Normal";
                break;
            case DeviceSynergyState.PhoneCamera:
                state = "CameraSynergy";
                break;
            case DeviceSynergyState.PhoneScreen:
                state = "ScreenSynergySynergy";
                break;
            case DeviceSynergyState.PhoneCall:
                state = "PhoneCallSynergy";
                break;
            case DeviceSynergyState.SubScreenClone:
                state = "SubScreenCloneSynergy";
                break;
            case DeviceSynergyState.PadShare:
                state = "PadShareSynergy";
                break;
            case DeviceSynergyState.PadCastClone:
                state = "PadCastCloneSynergy";
                break;
            case DeviceSynergyState.PadCastExtend:
                state = "PadCastExtendSynergy";
                break;
            case DeviceSynergyState.PadScreenClone:
                state = "SubScreenCloneSynergy";
                break;
            case DeviceSynergyState.TVCastClone:
                state = "TVCastCloneSynergy";
                break;
            case DeviceSynergyState.TVCastExtend:
                state = "TVCastExtendSynergy";
                break;
            default:
                state = "Normal";
                break;
        }

        // Passing false jumps straight to the target state with no animated transition.
        VisualStateManager.GoToState(control, state, false);
    }
    
    public DeviceControl()
    {
        DefaultStyleKey = typeof(DeviceControl);
    }

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // Re-applies the state for the current Device, because the template may have been applied
        // after the Device callback already ran.
        if (Device is DeviceModel dm)
        {
            UpdateVisualState(dm.CurDeviceSynergyStage.State, this);
        }
    }
}
