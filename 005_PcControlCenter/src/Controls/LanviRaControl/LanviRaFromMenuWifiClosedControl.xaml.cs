/*
 * A panel shown when Wi-Fi is off, whose button asks the radio wrapper singleton to repair the
 * hardware radio.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SolleRa.CommonSpace;
using PcControlCenter.Helper;

namespace PcControlCenter.Controls.LanviRaControl;

public sealed partial class LanviRaFromMenuWifiClosedControl : UserControl
{
    public LanviRaFromMenuWifiClosedControl()
    {
        InitializeComponent();
    }

    private void OpenWifiButton_Click(object sender, RoutedEventArgs e)
    {
        // The repair call runs on the thread pool, so the click handler returns at once and the UI
        // thread never waits on it. Nothing here observes the task's outcome.
        Task.Run(() =>
        {
            HwRadioWrapper.GetInstance().HandleRepairHWRadio();
        });
    }
}
