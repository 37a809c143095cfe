/*
 * Shows operations for one device: the constructor binds a new DeviceOperationViewModel as the
 * DataContext, and on navigation a DeviceModel taken from the root page arguments goes to that
 * view model, the sub-window title is cleared and the sub-window is resized through the main
 * control service.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;

namespace PcControlCenter.Views.SubViews
{
    /// <summary>
    /// 设备操作页
    /// </summary>
    public sealed partial class DeviceOperationPage : Page
    {
        private DeviceOperationViewModel _viewModel;

        public DeviceOperationPage()
        {
            this.InitializeComponent();
            // 加载ViewModel
            _viewModel = new DeviceOperationViewModel();
            // The view model is created once per page instance, and setting it as the DataContext
            // lets the XAML bindings resolve against it.
            this.DataContext = _viewModel;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            var args = e.Parameter as NavigationRootPageArgs;

            // Any other parameter type leaves the view model, the title and the window size
            // unchanged.
            if (args.Parameter is DeviceModel)
            {
                // 注入参数            
                _viewModel.Model =  (DeviceModel)args.Parameter;

                // 重置子窗体标题
                if (args.NavigationRootViewModel is SubViewModel subViewModel)
                {
                    subViewModel.SubViewTitle = "";
                }

                // 调整子窗体大小
                IocHelper.Services
                    .GetService<IMainControlService>().SubWindow.ModifyWindowSize(382, 490, 20, 20);
            }

        }
    }
}
