/*
 * A templated control that shows a battery image chosen from a level and a charging flag. Changing
 * either BatteryLevel or IsCharging runs one shared callback, which rebuilds the BatteryIcon path
 * string from both values. Text is only stored for the template. Callbacks fire only on real
 * changes, so BatteryIcon stays null until one of the two properties is set to a value other than
 * its default.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.Helper;

namespace PcControlCenter.Controls.CustomControl;

public sealed class BatteryGridControl : Control
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(BatteryGridControl), new PropertyMetadata(string.Empty));

    /// <summary>
    /// Shares OnLevelOrChargingChanged with IsChargingProperty, so a change to either value
    /// recomputes the icon from both.
    /// </summary>
    public static readonly DependencyProperty BatteryLevelProperty = DependencyProperty.Register(
        nameof(BatteryLevel), typeof(double), typeof(BatteryGridControl),
        new PropertyMetadata(0d, OnLevelOrChargingChanged));

    public static readonly DependencyProperty IsChargingProperty = DependencyProperty.Register(
        nameof(IsCharging), typeof(bool), typeof(BatteryGridControl),
        new PropertyMetadata(false, OnLevelOrChargingChanged));

    public static readonly DependencyProperty BatteryIconProperty = DependencyProperty.Register(
        nameof(BatteryIcon), typeof(string), typeof(BatteryGridControl), new PropertyMetadata(null));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public double BatteryLevel
    {
        get => (double)GetValue(BatteryLevelProperty);
        set => SetValue(BatteryLevelProperty, value);
    }

    public bool IsCharging
    {
        get => (bool)GetValue(IsChargingProperty);
        set => SetValue(IsChargingProperty, value);
    }

    public string BatteryIcon
    {
        get => (string)GetValue(BatteryIconProperty);
        set => SetValue(BatteryIconProperty, value);
    }

    public BatteryGridControl()
    {
        DefaultStyleKey = typeof(BatteryGridControl);
    }

    /// <summary>
    /// The `as` cast with `?.` makes the callback do nothing if it is ever raised on an object that
    /// is not a BatteryGridControl.
    /// </summary>
    private static void OnLevelOrChargingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as BatteryGridControl)?.UpdateBatteryIcon();
    }

    private void UpdateBatteryIcon()
    {
        var chargingText = IsCharging ? "charging" : "normal";
        // The cast to int truncates, so a level of 47.9 becomes 47 before rounding. When charging,
        // the path becomes battery{GetNearestTenMultiple(47)}_charging.svg; otherwise the suffix
        // is _normal.
        BatteryIcon =
            $"ms-appx:///PcControlCenter/Assets/Images/Battery/battery{UtilsHelper.GetNearestTenMultiple((int)BatteryLevel)}_{chargingText}.svg";
    }
}
