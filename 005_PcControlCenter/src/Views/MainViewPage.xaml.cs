using System.Diagnostics;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Text;
using Windows.Foundation;

namespace PcControlCenter.Views
{
    public sealed partial class MainViewPage : Page
    {
        private global::PcControlCenter.ViewModels.MainViewModel _viewModel;

        /// <summary>
        /// Builds a new view model whenever the field is null, which includes every read after
        /// Unloaded has cleared it.
        /// </summary>
        public global::PcControlCenter.ViewModels.MainViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    _viewModel = new global::PcControlCenter.ViewModels.MainViewModel();
                }

                return _viewModel;
            }
        }

        public MainViewPage()
        {
            this.InitializeComponent();
            this.DataContext = ViewModel;

            Loaded += MainViewPage_Loaded;
            Unloaded += MainViewPage_Unloaded;
        }

        private void MainViewPage_Loaded(object sender, RoutedEventArgs e)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->MainViewPage_Loaded", "MainViewPage_Loaded", 63);
        }

        private void MainViewPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // The SwitchFunction collection belongs to the shared service rather than to this
            // page, so it is emptied here and not by the view model's Dispose.
            Helper.IocHelper.Services.GetService<Services.UI.MainView.Interfaces.IMainControlService>().SwitchFunction.Clear();
            // Stop x:Bind tracking before Dispose, so no binding update reads the view model after
            // it is disposed.
            Bindings.StopTracking();
            _viewModel.Dispose();
            // With the field cleared, the next ViewModel read creates a fresh instance.
            _viewModel = null;
        }

        protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->OnNavigatedToStart", "OnNavigatedTo", 76);
            base.OnNavigatedTo(e);
            // Title, back button, help command and device listening are reset only for a
            // NavigationRootPageArgs parameter whose root view model is a SubViewModel. Any other
            // parameter leaves them as they were.
            if (e.Parameter is NavigationRootPageArgs args)
            {
                if (args.NavigationRootViewModel is ViewModels.SubViewModel subViewModel)
                {
                    subViewModel.SubViewTitle = string.Empty;
                    subViewModel.ShowBackButton = false;
                    subViewModel.HelpButtonCommand = null;
                    // 启用监听设备变化
                    ViewModel.EnableDevicesChanged(true);
                }
            }
            // Runs on every navigation to the page, whatever the parameter was.
            Helper.IocHelper.Services.GetService<Services.UI.MainView.Interfaces.IMainControlService>().UpdateMainUIState();
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->OnNavigatedToEnd", "OnNavigatedTo", 86);
        }

        protected override void OnNavigatedFrom(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Undoes the EnableDevicesChanged(true) from OnNavigatedTo.
            ViewModel.EnableDevicesChanged(false);
            // Entries of type More are left out. ToList builds one list, and both tracking calls
            // receive that same list.
            var deviceExposeList = _viewModel.DeviceModels.Where(d => d.CurDeviceType != Model.DeviceModels.DeviceType.More)
                .ToList();
            Helper.Singleton<Helper.onetrack.OneTrackControlCenter>.Instance.OnDeviceCenterExpose(deviceExposeList);
            Helper.Singleton<Helper.onetrack.OneTrackControlCenter>.Instance.OnDeviceCenterLeave(deviceExposeList);

            // FirstStart is cleared only when no sub window is visible. The first-close toast and
            // clipboard guide then show once, on the first leave without a sub window. If the sub
            // window is visible, the flag stays set and the check repeats on the next leave.
            if (PcManagerSharedLib.GlobalHelper.FirstStart)
            {
                if (!Helper.IocHelper.Services.GetService<Services.UI.MainView.Interfaces.IMainControlService>().SubWindowVisible)
                {
                    PcManagerSharedLib.GlobalHelper.FirstStart = false;
                    var notifyToastUIService = Helper.IocHelper.Services.GetService<Services.UI.MainView.Interfaces.INotifyToastUIService>();
                    notifyToastUIService.ShowCommonToast(notifyToastUIService.GenerateToastModel(Helper.EnumDefinition.NotifyToastType.FirstCloseType));

                    Helper.IocHelper.Services.GetService<Services.UI.MainView.Interfaces.IClipboardSyncService>().ShowPcClipboardGuid();
                }
            }
        }

        private void OnAccountConfigButtonClicked(object sender, RoutedEventArgs e)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->OnAccountConfigButtonClicked", "OnAccountConfigButtonClicked", 111);
            AccountFlayout?.Hide();
            // UseShellExecute must be true for Process.Start to open a URL in the default browser.
            // On .NET Core it defaults to false.
            Process.Start(new ProcessStartInfo()
            {
                FileName = "https://account.vendor.example/",
                UseShellExecute = true
            });
        }

        private void OnAccountLogoutButtonClicked(object sender, RoutedEventArgs e)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->OnAccountLogoutButtonClicked", "OnAccountLogoutButtonClicked", 118);
            SolleRa.MiAccountBusinessCLRWrapper.GetInstance().HandleLogout();
            AccountFlayout?.Hide();
        }

        private void OnAccountBtnClicked(object sender, RoutedEventArgs e)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, "-->OnAccountBtnClicked, Id: " + ViewModel.AccoutInfo.Id, "OnAccountBtnClicked", 125);
            // A null or empty Id is treated as logged out and starts a WeChat login. Any other Id
            // opens the account flyout instead.
            if (string.IsNullOrEmpty(ViewModel.AccoutInfo.Id))
            {
                // Set before the login call starts.
                global::PcControlCenter.Helper.Singleton<global::PcControlCenter.Helper.onetrack.OneTrackControlCenter>.Instance.LoginClicked = true;
                SolleRa.MiAccountBusinessCLRWrapper.GetInstance().HandleLogin(SolleRa.LoginWayWrapper.LoginWayWeChat);
            }
            else
            {
                Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase.ShowAttachedFlyout(AccountBtn);
            }
        }
    }
}
