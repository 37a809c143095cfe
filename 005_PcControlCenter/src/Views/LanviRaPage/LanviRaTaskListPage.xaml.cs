/*
 * Code-behind for a page that lists one device's send tasks and turns dropped or picked files into
 * new send tasks. On navigation it takes the view model passed as the parameter and hands that
 * same instance to the shared UI service, so later handlers and the service work on one object.
 * Drag enter and leave toggle highlight state on that view model. Drag over decides whether to
 * accept a copy from the receive and device states. Drop and the add button collect file paths,
 * skip recycle-bin entries, relabel the matching device in the control-center list, then ask the
 * business wrapper to create a send task.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Win32;
using PcControlCenter.Helper;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;
using System;
using System.Collections.Generic;
using Windows.Storage;
using SolleRa;

namespace PcControlCenter.Views.LanviRaPage
{
    public sealed partial class LanviRaTaskListPage : Page
    {
        /// <summary>
        /// Both services are resolved from the container when the page is constructed, and either
        /// can be null if it is not registered, which is why OnNavigatedTo checks _lanviRaUIService
        /// before using it.
        /// </summary>
        private ILanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();
        private IDeviceService _deviceService = IocHelper.Services.GetService<IDeviceService>();
        private LanviRaSendListPageViewModel _dropSendListPageVM { get; set; }
        /// <summary>
        /// Lazily creates an empty view model on first read, so code going through this property
        /// never gets null; code reading _dropSendListPageVM directly skips this fallback.
        /// </summary>
        private LanviRaSendListPageViewModel DropSendListPageVM
        {
            set
            {
                _dropSendListPageVM = value;
            }
            get
            {
                if (_dropSendListPageVM == null)
                {
                    _dropSendListPageVM = new LanviRaSendListPageViewModel();
                }
                return _dropSendListPageVM;
            }
        }
        private LanviRaTaskPopPageViewModel _dropTaskPopPageVM { get; set; }
        private FileSuffixHelper _suffixHelper { get; set; }

        public LanviRaTaskListPage()
        {
            InitializeComponent();
            _suffixHelper = new FileSuffixHelper();
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

        }


        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            if (e.Parameter != null)
            {
                // The as cast gives null for a parameter of any other type, and the getter then
                // supplies a fresh view model on the next read.
                DropSendListPageVM = e.Parameter as LanviRaSendListPageViewModel;
                if (_lanviRaUIService != null)
                {
                    _lanviRaUIService.dropTaskListPageVM = DropSendListPageVM;
                }

            }
        }

        public void CancelSignalFileSendBtn_Click(object sender, RoutedEventArgs e)
        {
            // Each row's button carries its DropTaskModel as DataContext, and the task id is
            // narrowed to ushort for both calls below.
            var cancelFileItem = (sender as Button).DataContext as DropTaskModel;
            _dropTaskPopPageVM = new LanviRaTaskPopPageViewModel();
            // The business layer cancels the task first, then the UI service removes the row for
            // the same device and task id.
            LanviRaBusinessCLRWrapper.GetInstance().HandleCancelTask(_dropSendListPageVM.CurDevice.ID, (ushort)cancelFileItem.TaskId, false);
            _lanviRaUIService.RemoveLsitUITask(_dropSendListPageVM.CurDevice.ID, (ushort)cancelFileItem.TaskId, false);
        }

        public void LanviRaFile_DragEnter(object sender, DragEventArgs e)
        {
            if (_dropSendListPageVM != null)
            {
                // An alpha of 12 out of 255 gives a faint blue tint while a drag hovers, and
                // DragLeave restores an opaque gray.
                _dropSendListPageVM.BorderColor = new SolidColorBrush(Windows.UI.Color.FromArgb(12, 52, 130, 255));
                _dropSendListPageVM.IsDraging = true;
            }
        }

        public void LanviRaFile_DragLeave(object sender, DragEventArgs e)
        {
            if (_dropSendListPageVM != null)
            {
                _dropSendListPageVM.BorderColor = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 134, 144, 156));
                _dropSendListPageVM.IsDraging = false;
            }
        }

        public void LanviRaFile_DragOver(object sender, DragEventArgs e)
        {
            // Returning before AcceptedOperation is set leaves it at its default of None, so the
            // drop is refused.
            if (_dropSendListPageVM.IsReceiving)
            {
                return;
            }
            var device = _dropSendListPageVM.CurDevice;
            // A busy device refuses the drop only while it is receiving or sending, and other busy
            // states still accept.
            if (device.Busy)
            {
                if (device.ReceiveState == DeviceReceivingStateWrapper.kReceiving ||
                    device.SendState == DeviceSendingStateWrapper.kSending)
                {
                    return;
                }
            }
            // Accepting as Copy enables the drop, and hiding the glyph and caption suppresses the
            // system's default drag label.
            e.AcceptedOperation = Windows.ApplicationModel.DataTransfer.DataPackageOperation.Copy;
            e.DragUIOverride.IsGlyphVisible = false;
            e.DragUIOverride.IsCaptionVisible = false;
        }

        public async void LanviRaFile_Drop(object sender, DragEventArgs e)
        {
            var items = await e.DataView.GetStorageItemsAsync();
            // Without the control-center window nothing is sent and the drag area is left
            // unchanged.
            if (_lanviRaUIService.DropFromControlCenterWindow == null)
            {
                return;
            }
            else
            {
                if (DropSendListPageVM != null)
                {
                    DropSendListPageVM.DragAreaVisibility = false;
                }
                var filePathList = new List<string>();
                var parentDire = string.Empty;
                if (items.Count > 0)
                {
                    foreach (var item in items)
                    {
                        // A case-insensitive substring test drops any path containing the
                        // recycle-bin folder name.
                        if (item.Path.IndexOf("$Recycle.Bin", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            // parentDire is overwritten on every accepted item, so it ends as
                            // GetParentDirectory of the last path that passed the filter.
                            parentDire = _suffixHelper.GetParentDirectory(item.Path);
                            filePathList.Add(item.Path);
                        }
                    }
                }
                if (_lanviRaUIService != null)
                {
                    foreach (var item in _lanviRaUIService.dropContorlCenterPageVM.DropDevices)
                    {
                        // Devices are matched by ID, and every match gets the localized send-way
                        // text and the control-center source.
                        if (item.ID == DropSendListPageVM.CurDevice.ID)
                        {
                            item.SendWay = ResourcesHelper.Resources("DragFileToDevice/Text");
                            item.Source = _lanviRaUIService.dropContorlCenterPageVM.Source;
                        }
                    }
                }
                // No task is created when nothing was dropped or every item was filtered out.
                if (filePathList.Count > 0)
                {
                    LanviRaBusinessCLRWrapper.GetInstance().HandleCreateSendTask(DropSendListPageVM.CurDevice.ID, filePathList, parentDire, TaskFromTypeWrapper.TaskFromTypeWrapper_Drop);
                }
            }
        }

        private async void AddFileBtn_Click(object sender, RoutedEventArgs e)
        {
            // Files come from the LanviRaTool picker instead of a drag package, and the rest
            // follows the drop path.
            var items = await LanviRaTool.GetPickFilesAsync();
            if (_lanviRaUIService.DropFromControlCenterWindow == null)
            {
                return;
            }
            else
            {
                if (DropSendListPageVM != null)
                {
                    // The add button is disabled before filtering, whether or not any picked path
                    // survives.
                    DropSendListPageVM.AddFileButtonEnable = false;
                }
                var filePathList = new List<string>();
                var parentDire = string.Empty;
                if (items.Count > 0)
                {
                    foreach (var item in items)
                    {
                        if (item.Path.IndexOf("$Recycle.Bin", StringComparison.OrdinalIgnoreCase) == -1)
                        {
                            filePathList.Add(item.Path);
                        }
                    }
                }
                if (_lanviRaUIService != null)
                {
                    foreach (var item in _lanviRaUIService.dropContorlCenterPageVM.DropDevices)
                    {
                        if (item.ID == DropSendListPageVM.CurDevice.ID)
                        {
                            item.SendWay = ResourcesHelper.Resources("DragFileToDevice/Text");
                            item.Source = _lanviRaUIService.dropContorlCenterPageVM.Source;
                        }
                    }
                }
                // As in the drop handler, the task is created only if at least one path remains.
                if (filePathList.Count > 0)
                {
                    LanviRaBusinessCLRWrapper.GetInstance().HandleCreateSendTask(DropSendListPageVM.CurDevice.ID, filePathList, parentDire, TaskFromTypeWrapper.TaskFromTypeWrapper_Drop);
                }
            }
        }

        /// <summary>
        /// Pointer enter and exit on list items perform no action here.
        /// </summary>
        public void ListViewItem_PointerEntered(object sender, PointerRoutedEventArgs e)
        {

        }

        public void ListViewItem_PointerExited(object sender, PointerRoutedEventArgs e)
        {

        }
    }
}
