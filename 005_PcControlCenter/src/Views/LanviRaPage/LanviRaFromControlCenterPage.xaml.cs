/*
 * Shows a grid of devices that files can be dragged onto, and opens a device's task list when its
 * tile is clicked. The grid's view model is kept on the shared ILanviRaUIService, so the device
 * list survives each navigation back to this page. On a drop, the page gathers the dragged paths
 * and hands them to LanviRaBusinessCLRWrapper to create a send task. On a click, it builds a fresh
 * send-list view model from the device's tasks and navigates the hosting window to
 * LanviRaTaskListPage. While dragging, hovering near the top or bottom edge scrolls the page by 72
 * pixels.
 */
using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.Storage;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;

using SolleRa;

using PcControlCenter.Helper;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcControlCenter.window.LanviRaWindow;
using PcManagerSharedLib;

namespace PcControlCenter.Views.LanviRaPage
{
    public sealed partial class LanviRaFromControlCenterPage : Page
    {
        /// <summary>
        /// Replaced with a new instance on every drop and every click, so only the most recent one
        /// is held.
        /// </summary>
        private LanviRaSendListPageViewModel _sendTaskListVM;
        /// <summary>
        /// Wraps _dropPageVm; the methods below read and write the field directly.
        /// </summary>
        private LanviRaFromControlCenterViewModel DropPageVM { get => _dropPageVm; set => _dropPageVm = value; }
        private LanviRaFromControlCenterViewModel _dropPageVm;

        /// <summary>
        /// Resolved once, when the page is constructed, from the app's service container; Init and
        /// the handlers dereference it.
        /// </summary>
        private ILanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();

        FileSuffixHelper _suffixHelper = new();

        /// <summary>
        /// Hosting window, assigned only when a navigation parameter is supplied;
        /// GridViewItem_Click navigates and reads the window handle through it.
        /// </summary>
        private LanviRaFromControlCenterWindow _fromControlCenterWin;
        private LanviRaTaskPopPageViewModel _popPageVm;

        public LanviRaFromControlCenterPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Creates the shared view model on first use. Later calls pass the stored one through
        /// ReSetDeviceStatus and keep what it returns. The grid binds to its DropDevices
        /// collection.
        /// </summary>
        private void Init()
        {
            if (_lanviRaUIService.dropContorlCenterPageVM == null)
            {
                _dropPageVm = new LanviRaFromControlCenterViewModel();
                _lanviRaUIService.dropContorlCenterPageVM = _dropPageVm;
            }
            else
            {
                _dropPageVm = _lanviRaUIService.ReSetDeviceStatus(_lanviRaUIService.dropContorlCenterPageVM);
            }

            this.DataContext = _dropPageVm.DropDevices;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // A non-null parameter is taken to be the hosting window; the page then hides the
            // window's back button and marks the main page as current.
            if (e.Parameter != null)
            {
                _fromControlCenterWin = null;
                _fromControlCenterWin = e.Parameter as LanviRaFromControlCenterWindow;
                _fromControlCenterWin.DropSendListPageVM.BackButtonVisibility = Visibility.Collapsed;
                _fromControlCenterWin.CurPage = EnumDefinition.CurPageType.MainPage;
            }
            // Runs after the window state is set, so the view model and DataContext are ready
            // before any drag or click.
            Init();

            if (_lanviRaUIService != null)
            {
                // Writes back the instance Init chose, so the service holds the reset view model
                // on later navigations.
                _lanviRaUIService.dropContorlCenterPageVM = _dropPageVm;
            }
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }

        private void File_DragEnter(object sender, DragEventArgs e)
        {
            // No drop target is offered while the page is receiving.
            if (_dropPageVm.IsReceiving)
            {
                return;
            }

            DropDeviceModels dropDevice = (sender as GridViewItem).DataContext as DropDeviceModels;
            // A busy device always accepts. An idle device refuses if its last receive was
            // rejected or its last send timed out.
            if (!dropDevice.Busy)
            {
                if (dropDevice.ReceiveState == DeviceReceivingStateWrapper.REJECTED || dropDevice.SendState == DeviceSendingStateWrapper.TIMEOUT)
                {
                    return;
                }
            }
            dropDevice.ItemMaskVisibility = true;

            // Accepts the drag as a copy and hides the system glyph and caption, leaving the tile
            // mask as the only feedback.
            e.AcceptedOperation = Windows.ApplicationModel.DataTransfer.DataPackageOperation.Copy;
            e.DragUIOverride.IsGlyphVisible = false;
            e.DragUIOverride.IsCaptionVisible = false;
        }

        private void File_DragLeave(object sender, DragEventArgs e)
        {
            DropDeviceModels dropDevice = (sender as GridViewItem).DataContext as DropDeviceModels;
            dropDevice.ItemMaskVisibility = false;
        }

        private void File_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Turns a drop on a tile into a send task for that tile's device.
        /// </summary>
        private async void File_Drop(object sender, DragEventArgs e)
        {
            var dropItemModel = (sender as GridViewItem).DataContext as DropDeviceModels;

            _sendTaskListVM = new LanviRaSendListPageViewModel();

            if (_sendTaskListVM == null)
            {
                return;
            }
            _sendTaskListVM.DropTaskItems = dropItemModel.DropTasks;
            //提取所有拖拽文件路径
            List<string> filePaths = new List<string>();
            string collectionFolder = string.Empty;
            IReadOnlyList<IStorageItem> storageItems;
            try
            {
                // If the dragged items cannot be read, the mask is cleared and the drop is
                // abandoned.
                storageItems = await e.DataView.GetStorageItemsAsync();
            }
            catch (Exception)
            {
                // 处理错误情况
                dropItemModel.ItemMaskVisibility = false;
                return;
            }

            // A device in Compel state is moved to Prepare before the new task is created.
            if (dropItemModel.CurDeviceStatus == EnumDefinition.DropDeviceStatus.Compel)
            {
                dropItemModel.CurDeviceStatus = EnumDefinition.DropDeviceStatus.Prepare;
            }

            dropItemModel.ItemMaskVisibility = false;
            dropItemModel.SendWay = ResourcesHelper.Resources("DragFileToDevice/Text");
            dropItemModel.Source = _lanviRaUIService.dropContorlCenterPageVM.Source;

            if (storageItems.Count > 0)
            {
                foreach (var storageItem in storageItems)
                {
                    // Paths containing "Recycle.Bin" are skipped.
                    if (!storageItem.Path.Contains("Recycle.Bin"))
                    {
                        // Overwritten on each accepted item, so it ends up as the parent of the
                        // last accepted path, or empty if none was accepted.
                        collectionFolder = _suffixHelper.GetParentDirectory(storageItem.Path);
                        filePaths.Add(storageItem.Path);
                    }
                }
            }
            // Called even when every path was filtered out, in which case filePaths is empty.
            LanviRaBusinessCLRWrapper.GetInstance().HandleCreateSendTask(dropItemModel.ID, filePaths, collectionFolder, TaskFromTypeWrapper.DRAG);
        }

        /// <summary>
        /// Auto-scrolls while a drag hovers near the edges of the scroll viewer.
        /// </summary>
        private void AutoScroll_DragOver(object sender, DragEventArgs e)
        {
            var movPoint = e.GetPosition(BannerPanel);
            LogDebug("point:" + movPoint.ToString());
            // Pointer Y is measured against BannerPanel, then shifted by the viewer Height.
            // Example: Height 400 and a point at Y -350 give y = 50, which is under 72, so the
            // page scrolls up 72.
            double y = movPoint.Y + LanviRaFromControlCenterPageVerticalScroll.Height;
            LogDebug("y:" + y.ToString());
            if (y < 72)
            {
                double offset = this.LanviRaFromControlCenterPageVerticalScroll.VerticalOffset - 72;
                this.LanviRaFromControlCenterPageVerticalScroll.ChangeView(null, offset, null);
            }
            // Example: with Height 400, y above 328 scrolls down. An offset of 100 becomes 172,
            // applied only if 172 is below ExtentHeight.
            if (y > LanviRaFromControlCenterPageVerticalScroll.Height - 72)
            {
                double curoffset = this.LanviRaFromControlCenterPageVerticalScroll.VerticalOffset;
                LogDebug("curoffset:" + curoffset.ToString());
                //缩短滚动条周期
                double offset = curoffset + 72;
                LogDebug("offset:" + offset.ToString());
                //根据目标滚动位置决定是否改变
                if (offset < this.LanviRaFromControlCenterPageVerticalScroll.ExtentHeight)
                {
                    this.LanviRaFromControlCenterPageVerticalScroll.ChangeView(null, offset, null);
                }
            }
        }

        /// <summary>
        /// Opens the task list for the clicked device, copying its existing tasks into a new
        /// send-list view model.
        /// </summary>
        private void GridViewItem_Click(object sender, ItemClickEventArgs e)
        {
            DropDeviceModels curDev = e.ClickedItem as DropDeviceModels;

            _sendTaskListVM = new LanviRaSendListPageViewModel();

            if (_sendTaskListVM == null)
            {
                return;
            }
            _sendTaskListVM.CurDevice = curDev;

            var tasks = curDev.DropTasks;
            if (tasks.Count > 0)
            {
                // With existing tasks, the drag area is hidden and each task is appended in order.
                _sendTaskListVM.DragAreaVisibility = false;
                for (int i = 0; i < tasks.Count; i++)
                {
                    _sendTaskListVM.Append(tasks[i]);
                }
            }
            // Adding files is disabled while receiving, and for an idle device whose last receive
            // was rejected or last send timed out. Every other case enables it.
            if (_dropPageVm.IsReceiving)   //正在接收状态
            {
                _sendTaskListVM.AddFileButtonEnable = false;
                LogDebug($"-->GridViewItem_Click _dropPageVm.IsReceiving{_dropPageVm.IsReceiving} AddFileButtonEnable:{_sendTaskListVM.AddFileButtonEnable}");
            }
            else if (!curDev.Busy)
            {
                if (curDev.ReceiveState == DeviceReceivingStateWrapper.REJECTED || curDev.SendState == DeviceSendingStateWrapper.TIMEOUT)
                {
                    _sendTaskListVM.AddFileButtonEnable = false;
                    LogDebug($"-->GridViewItem_Click AddFileButtonEnable:{_sendTaskListVM.AddFileButtonEnable}");
                }
                else
                    _sendTaskListVM.AddFileButtonEnable = true;
            }
            else
                _sendTaskListVM.AddFileButtonEnable = true;

            _sendTaskListVM.IsReceiving = _dropPageVm.IsReceiving;

            // Switches the window to task-list mode and shows its back button before navigating.
            _fromControlCenterWin.CurPage = EnumDefinition.CurPageType.TaskListPage;
            _fromControlCenterWin.DropSendListPageVM.BackButtonVisibility = Visibility.Visible;

            _fromControlCenterWin?.NavigateTo(typeof(LanviRaTaskListPage), _sendTaskListVM);

            // Stores the hosting window's native handle on the shared service.
            _lanviRaUIService.LanviRaTaskListWindowHandle = WinRT.Interop.WindowNative.GetWindowHandle(_fromControlCenterWin);
        }

        private void CancelSignalFileSendBtn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            DropDeviceModels curDev = btn.DataContext as DropDeviceModels;
            // Cancels a task for the device bound to the clicked button, using its ID.
            LanviRaBusinessCLRWrapper.GetInstance().HandleCancelTask(curDev.ID, 0, true);
        }

        private void ViewReceiveFileBtn_Click(object sender, RoutedEventArgs e)
        {
            // Passes the request straight to the business wrapper.
            LanviRaBusinessCLRWrapper.GetInstance().HandleDownloadFileExplorer();
        }
        /// <summary>
        /// Tags every debug message with this page's name.
        /// </summary>
        private void LogDebug(string msg)
        {
            LogHelper.Debug("LanviRaFromControlCenterPage", msg);
        }
    }
}
