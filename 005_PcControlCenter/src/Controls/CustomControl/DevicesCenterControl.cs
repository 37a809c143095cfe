/*
 * Shows a device list whose visual states follow the number of devices. The Devices dependency
 * property holds an observable collection, and its change callback moves a CollectionChanged
 * subscription from the old collection to the new one. Each later change to the collection
 * re-evaluates the states. When the template is applied, the inner "DevicesPanel" items control
 * gets its ItemsSource bound to Devices, and the starting state is set from the current count.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Windows.Foundation.Collections;
using Windows.UI.Core;

namespace PcControlCenter.Controls.CustomControl;

[TemplateVisualState(Name = "NoDevices", GroupName = "CommonStates")]
[TemplateVisualState(Name = "HasDevices", GroupName = "CommonStates")]
[TemplateVisualState(Name = "Normal", GroupName = "LayoutStates")]
[TemplateVisualState(Name = "MoreThanThree", GroupName = "LayoutStates")]
public sealed class DevicesCenterControl : ItemsControl
{
    /// <summary>
    /// Inner template part that displays the devices. It stays null when the template has no
    /// "DevicesPanel" ItemsControl, and then neither the binding nor the starting state is applied.
    /// </summary>
    private ItemsControl _itemsControl;

    public static readonly DependencyProperty DevicesProperty =
        DependencyProperty.Register("Devices",
            typeof(ObservableCollection<DeviceModel>),
            typeof(DevicesCenterControl),
            new PropertyMetadata(null, OnDevicesPropertyChanged));

    public static readonly DependencyProperty ExCommandProperty =
        DependencyProperty.Register("ExCommand",
            typeof(ICommand),
            typeof(DevicesCenterControl),
            new PropertyMetadata(null));

    public ObservableCollection<DeviceModel> Devices
    {
        get => (ObservableCollection<DeviceModel>)GetValue(DevicesProperty);
        set => SetValue(DevicesProperty, value);
    }

    public ICommand ExCommand
    {
        get => (ICommand)GetValue(ExCommandProperty);
        set => SetValue(ExCommandProperty, value);
    }

    /// <summary>
    /// Moving the handler stops a replaced collection from still driving this control's states. A
    /// null old or new value fails its type pattern and is skipped.
    /// </summary>
    private static void OnDevicesPropertyChanged(
        DependencyObject d,
        DependencyPropertyChangedEventArgs e)
    {
        var control = (DevicesCenterControl)d;

        // 解绑旧集合
        if (e.OldValue is ObservableCollection<DeviceModel> oldCollection)
        {
            oldCollection.CollectionChanged -= control.OnDevicesCollectionChanged;
        }

        // 绑定新集合
        if (e.NewValue is ObservableCollection<DeviceModel> newCollection)
        {
            newCollection.CollectionChanged += control.OnDevicesCollectionChanged;
        }
    }

    private void OnDevicesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateVisualState(Devices.Count);
    }

    /// <summary>
    /// Sets "NoDevices" or "HasDevices", and for a non-empty list also a layout state. 1 to 4
    /// devices give "Normal" and 5 or more give "MoreThanThree", so 4 devices yield Normal and 5
    /// yield MoreThanThree. An empty list leaves the layout group as it was.
    /// </summary>
    private void UpdateVisualState(int count)
    {
        LogDebug("UpdateVisualState:" + count);

        if (count > 0)
        {
            VisualStateManager.GoToState(this, "HasDevices", true);
            VisualStateManager.GoToState(this, count > 4 ? "MoreThanThree" : "Normal", true);
        }
        else
        {
            VisualStateManager.GoToState(this, "NoDevices", true);
        }
    }

    public DevicesCenterControl()
    {
        DefaultStyleKey = typeof(DevicesCenterControl);
    }

    protected override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _itemsControl = GetTemplateChild("DevicesPanel") as ItemsControl;

        if (_itemsControl is not null)
        {
            // Using this control as the binding Source keeps the inner panel following later
            // assignments to Devices. A null Devices counts as zero and selects NoDevices.
            BindingOperations.SetBinding(_itemsControl, ItemsControl.ItemsSourceProperty, new Binding { Source = this, Path = new PropertyPath(nameof(Devices)) });
            UpdateVisualState(Devices?.Count ?? 0);
        }
    }

    private void LogDebug(string message)
    {
        LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
    }
}
