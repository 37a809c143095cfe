/*
 * Lists the devices of a drop-from-menu view model and lets the user start or cancel a send to
 * one. On navigation the page takes a view model from the navigation parameter if one is given.
 * Init then either registers it with the shared UI service or takes what ReSetDeviceStatus returns
 * for the stored model, and binds the page to its device list. Clicking a device stamps it and
 * asks the business wrapper to create a task; the cancel button cancels the task and clears its
 * progress and UI task entries.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Controls.LanviRaControl;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;
using SolleRa;

namespace PcControlCenter.Views.LanviRaPage
{
    public sealed partial class LanviRaFromMenuPage : Page
    {
        private TabName cur_tab_name;

        private LanviRaFromMenuPageViewModel _dropPageVm;
        private LanviRaTaskPopPageViewModel _popPageVm;
        private LanviRaFromMenuPageViewModel DropPageVM
        {
            get { return this._dropPageVm; }
        }

        /// <summary>
        /// Resolved once when the page is constructed, from the shared service provider.
        /// </summary>
        ILanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();

        public LanviRaFromMenuPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }

        private void Init()
        {
            // A model already held by the service wins over one passed in navigation; only when
            // the service holds none does the page's own model, or a new one, become the shared
            // one.
            if (_lanviRaUIService.dropFromMenuPageVM == null)
            {
                if (_dropPageVm == null) _dropPageVm = new LanviRaFromMenuPageViewModel();
                _lanviRaUIService.dropFromMenuPageVM = _dropPageVm;
            }
            else
            {
                _dropPageVm = _lanviRaUIService.ReSetDeviceStatus<LanviRaFromMenuPageViewModel>(_lanviRaUIService.dropFromMenuPageVM);
            }

            // The binding root is the device list itself, not the view model.
            this.DataContext = _dropPageVm.DropDevices;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            NavigationRootPageArgs args = e.Parameter as NavigationRootPageArgs;
            if (args != null)
            {
                LanviRaFromMenuPageViewModel model = args.NavigationRootViewModel as LanviRaFromMenuPageViewModel;
                if (model != null)
                {
                    this._dropPageVm = model;
                }
            }
            // 初始化界面数据
            Init();

            // Stores the instance Init settled on, so the service and the page hold the same
            // model.
            if (_lanviRaUIService != null) _lanviRaUIService.dropFromMenuPageVM = _dropPageVm;



        }

        /// <summary>
        /// 开始触发发送任务
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuGridViewItem_Click(object sender, ItemClickEventArgs e)
        {
            if (_lanviRaUIService != null)
            {
                DropDeviceModels deviceModels = e.ClickedItem as DropDeviceModels;
                deviceModels.SendWay = ResourcesHelper.Resources("FileRightButton/Text");
                // The source comes from the service's stored model, which OnNavigatedTo set to
                // this page's model.
                deviceModels.Source = _lanviRaUIService.dropFromMenuPageVM.Source;
                LanviRaBusinessCLRWrapper.GetInstance().HandleCreateSendTaskFromMenu(deviceModels.ID);
            }
        }

        /// <summary>
        /// 取消发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelSignalFileSendBtn_Click(object sender, RoutedEventArgs e)
        {
            DropDeviceModels item = (sender as Button).DataContext as DropDeviceModels;
            LanviRaBusinessCLRWrapper.GetInstance().HandleCancelTask((uint)item.ID, (ushort)MiDevicePageMessageType.Message_Cancel, true);
            if (_lanviRaUIService != null)
            {
                // Progress is reset on the item so the bound cancel state disappears at once.
                item.ProcessTipText = null;
                item.ProcessValue = 0;
                // The task is removed from both the UI task store and its list under the
                // DropFromMenu tab.
                _lanviRaUIService.RemoveUITask((uint)item.ID, (uint)TabName.DropFromMenu, true);
                _lanviRaUIService.RemoveLsitUITask((uint)item.ID, (int)TabName.DropFromMenu, true);
            }
        }
    }
}
