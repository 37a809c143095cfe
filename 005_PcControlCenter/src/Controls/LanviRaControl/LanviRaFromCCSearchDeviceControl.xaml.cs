/*
 * Code-behind for a device search panel. After loading its XAML, it fills the "cannot find device"
 * hyperlink with localized text and points it at a fixed help page.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;


namespace PcControlCenter.Controls.LanviRaControl;

public sealed partial class LanviRaFromCCSearchDeviceControl : UserControl
{
    public LanviRaFromCCSearchDeviceControl()
    {
        InitializeComponent();
        CannotFindDeviceHyper.Content = ResourcesHelper.Resources("LanviRaCanNotFind/Text");
        CannotFindDeviceHyper.NavigateUri = new Uri("https://support.example/pc-manager-help");
    }
}
