using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;

namespace MivoLia.Pages
{
    public sealed partial class VoiceprintRecordingPage : global::Microsoft.UI.Xaml.Controls.Page
    {
        private static global::System.Timers.Timer countdownTimer;
        private static int remainingTime = 3;

        private MivoLia.ViewModels.VoiceprintRecordingViewModel _vm = MivoLia.ViewModels.VoiceprintRecordingViewModel.GetInstance();
        private string content = PcControlCenter.Helper.ResourcesHelper.MainResources("RecordContent");
        public VoiceprintRecordingPage()
        {
            this.InitializeComponent();
            this.DataContext = _vm;
            _vm.OnShowTypeChanged = OnShowTypeChanged;
            this.Loaded += VoiceprintRecordingPage_Loaded;
            this.Unloaded += VoiceprintRecordingPage_Unloaded;
        }

        private void VoiceprintRecordingPage_Unloaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            _vm.OnShowTypeChanged = null;
            countdownTimer?.Stop();
            countdownTimer = null;
        }

        private void VoiceprintRecordingPage_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            OnShowTypeChanged();
            PcControlCenter.Helper.IocHelper.Services.GetService<PcControlCenter.Services.UI.MainView.Interfaces.IMainControlService>().SetFunctionButtonEnable(PcControlCenter.Helper.EnumDefinition.FunctionType.NoiseReduction, false);
        }

        private void CountdownTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (remainingTime > 1)
            {
                remainingTime--;
                SetButtonText();
            }
            else
            {
                countdownTimer.Stop();
                countdownTimer.Close();
                countdownTimer = null;
                remainingTime = 3;
                PopWindows.PopWindow.GetInstance().CloseVoiceprintRecordingWindows();
                _vm.ShowType = ViewModels.RecordDialogType.None;
            }
        }
        private void SetButtonText()
        {
            PcControlCenter.Helper.UIDispathHelper.TryEnqueue(() =>
            {
                this.ClosePanelButton.Content = $"{PcControlCenter.Helper.ResourcesHelper.MainResources("ClosePanelButton")}（{remainingTime}s）";
            });
        }
        private void OnShowTypeChanged()
        {
            PcControlCenter.Helper.UIDispathHelper.TryEnqueue(() =>
            {
                if (_vm.ShowType == ViewModels.RecordDialogType.Record)
                {
                    recordPanel.Visibility = Visibility.Visible;
                    failPanel.Visibility = Visibility.Collapsed;
                    upDatePanel.Visibility = Visibility.Collapsed;
                    abnormalPanel.Visibility = Visibility.Collapsed;
                    InitRecordContent();
                }
                else if (_vm.ShowType == ViewModels.RecordDialogType.Failed)
                {
                    recordPanel.Visibility = Visibility.Collapsed;
                    failPanel.Visibility = Visibility.Visible;
                    upDatePanel.Visibility = Visibility.Collapsed;
                    abnormalPanel.Visibility = Visibility.Collapsed;
                }
                else if (_vm.ShowType == ViewModels.RecordDialogType.Update)
                {
                    recordPanel.Visibility = Visibility.Collapsed;
                    failPanel.Visibility = Visibility.Collapsed;
                    upDatePanel.Visibility = Visibility.Visible;
                    abnormalPanel.Visibility = Visibility.Collapsed;
                }
                else if (_vm.ShowType == ViewModels.RecordDialogType.Abnormal)
                {
                    recordPanel.Visibility = Visibility.Collapsed;
                    failPanel.Visibility = Visibility.Collapsed;
                    upDatePanel.Visibility = Visibility.Collapsed;
                    abnormalPanel.Visibility = Visibility.Visible;
                    countdownTimer = new System.Timers.Timer(1000);
                    countdownTimer.Elapsed += CountdownTimer_Elapsed;
                    remainingTime = 3;
                    countdownTimer.Start();
                    SetButtonText();
                }
                else
                {
                    recordPanel.Visibility = Visibility.Collapsed;
                    failPanel.Visibility = Visibility.Collapsed;
                    upDatePanel.Visibility = Visibility.Collapsed;
                    abnormalPanel.Visibility = Visibility.Collapsed;
                }
            });
        }

        private void InitRecordContent()
        {
            string[] sentences=System.Text.RegularExpressions.Regex.Split(content, @"(?<=[；。])");
            RecordContent.Inlines.Clear();
            foreach (string sentence in sentences)
            {
                RecordContent.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run() { Text = sentence });
            }
        }
    }
}
