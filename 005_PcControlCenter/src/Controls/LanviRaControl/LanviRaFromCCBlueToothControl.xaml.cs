/*
 * Runs the hardware radio repair from HwRadioWrapper on a thread-pool task when the button is
 * clicked, so the click handler returns without waiting for the repair to finish.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SolleRa.CommonSpace;

namespace PcControlCenter.Controls.LanviRaControl
{
    public sealed partial class LanviRaFromCCBlueToothControl : UserControl
    {
        public LanviRaFromCCBlueToothControl()
        {
            this.InitializeComponent();
        }
        private void OpenBlueToothButton_Click(object sender, RoutedEventArgs e)
        {
            _ = System.Threading.Tasks.Task.Run(() =>
            {
                HwRadioWrapper.GetInstance().HandleRepairHWRadio();
            });
        }
    }
}
