/*
 * Extends DeviceListItemControl with two ICommand dependency properties, SecondCommand and
 * MiracastModeSelectCommand, both null until set; the CLR wrappers only read and write those
 * properties.
 */
using System.Windows.Input;
using Microsoft.UI.Xaml;

namespace PcControlCenter.Controls.CustomControl;

/// <summary>
/// A TV in the cast lists: the device tile with the TV's second command and its cast-mode choice.
/// </summary>
public sealed class TVDeviceMiracastListItemControl : DeviceListItemControl
{
    public static readonly DependencyProperty SecondCommandProperty = DependencyProperty.Register(
        nameof(SecondCommand), typeof(ICommand), typeof(TVDeviceMiracastListItemControl), new PropertyMetadata(null));

    public static readonly DependencyProperty MiracastModeSelectCommandProperty = DependencyProperty.Register(
        nameof(MiracastModeSelectCommand), typeof(ICommand), typeof(TVDeviceMiracastListItemControl), new PropertyMetadata(null));

    public TVDeviceMiracastListItemControl()
    {
        // Setting DefaultStyleKey to this type makes the control look up its own default style
        // rather than the base tile's.
        DefaultStyleKey = typeof(TVDeviceMiracastListItemControl);
    }

    public ICommand SecondCommand
    {
        get => (ICommand)GetValue(SecondCommandProperty);
        set => SetValue(SecondCommandProperty, value);
    }

    public ICommand MiracastModeSelectCommand
    {
        get => (ICommand)GetValue(MiracastModeSelectCommandProperty);
        set => SetValue(MiracastModeSelectCommandProperty, value);
    }
}
