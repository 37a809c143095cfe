/*
 * A subclass of DeviceListItemControl that only swaps in its own default style, so it keeps all
 * inherited connect-state and tap logic under a different template.
 */
using Microsoft.UI.Xaml;

namespace PcControlCenter.Controls.CustomControl;

[TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Connecting", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Connected", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Error", GroupName = "CommonStates")]
public sealed class DeviceCenterListItemControl : DeviceListItemControl
{
    public DeviceCenterListItemControl()
    {
        DefaultStyleKey = typeof(DeviceCenterListItemControl);
    }
}
