/*
 * Builds the list of open desktop windows that can be cast to a TV device, each with an icon and
 * its own cast command. State is shared through the IMiracastWindowService from the container:
 * each construction clears its window list and exclusion set, then records the list positions of
 * blacklisted windows and adds a model for every other window. A window's command closes the
 * dialog, then runs the device's WindowCastCommand on the UI thread with that window's handle. A
 * device PropertyChanged subscription closes the dialog on disconnect, and Dispose removes that
 * subscription.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PcControlCenter.ViewModels
{
    public class MiracastWindowModeViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// Resolved from the service container, so its window list and exclusion set outlive this
        /// view model; that is why the constructor clears both.
        /// </summary>
        private IMiracastWindowService _miracastWindowService;
        private DeviceTVModel _device;
        private bool _isControlCenter;
        private ObservableCollection<MiracastWindowModel> _miracastModeCollection;
        /// <summary>
        ///  设备TV模型
        /// </summary>
        public DeviceTVModel Device { get => _device; set => _device = value; }
        /// <summary>
        /// Windows with these exact titles are left out of the list, and their positions are
        /// recorded instead.
        /// </summary>
        private List<string> BlackListWindowTitle = new()
        {
            "MivoLiaBaseWindow",
            "PcClipboardMainWindow",
            "DragWindow",
            "BratelixPcControlCenterWindow"
        };
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="deviceTVModel">DeviceTVModel</param>
        public MiracastWindowModeViewModel(DeviceTVModel deviceTVModel, bool isControlCenter)
        {
            _isControlCenter = isControlCenter;
            _device = deviceTVModel;
            _device.PropertyChanged += OnDeviceTVModelPropertyCahnged;

            // Resolved on every construction, and used immediately without a null check.
            _miracastWindowService = IocHelper.Services.GetService<IMiracastWindowService>();

            //每次打开弹窗时先要清除集合数据
            _miracastWindowService.ExcludeWindowPositionSet.Clear();
            _miracastWindowService.ClearWindow();

            //加载窗口投屏列表
            var excludePositionIndex = 0;
            // A snapshot taken once; windows opened afterwards do not appear until the dialog is
            // built again.
            var windowList = MiracastWrapper.GetInstance().HandleGetWindowList().ToList();
            // ForEach does not await the async lambda. The counter and the blacklist entries are
            // therefore set synchronously in list order, while each AddWindow runs only after its
            // icon load completes.
            windowList.ForEach(async window =>
            {
                var hwndIntPtr = window.hwnd;
                var windowIcon = window.window_path;
                var windowTitle = window.window_title;
                // the window's zero-based position in the whole list, which the thumbnail update drops by
                var windowPosition = excludePositionIndex++;

                // A blacklisted window still uses up a position. For example, in [A, DragWindow,
                // B], position 1 is excluded while A stays 0 and B stays 2.
                if (BlackListWindowTitle.Contains(windowTitle))
                {
                    _miracastWindowService.ExcludeWindowPositionSet.Add(windowPosition);//加入黑名单
                    return;
                }
                // Loads a 64-pixel icon from the window's executable path.
                var icon = await IconHelper.GetAppIconAsync(windowIcon, 64);
                // Each command captures its own handle and path, so every list entry casts only
                // its own window.
                var miracastWindowCommand = new RelayCommand(async () =>
                {
                    // Closes the dialog first, awaited on the thread pool, before the cast starts.
                    if (CloseWindowCommand != null && CloseWindowCommand.CanExecute(null))
                    {
                        await Task.Run(() =>
                        {
                            CloseWindowCommand?.Execute(null);
                        });
                    }
                    // The tuple (handle, icon path, control-center flag) is the same in the check
                    // and the execute call, and in the can-execute lambda below.
                    if (_device != null && _device.WindowCastCommand.CanExecute((hwndIntPtr, windowIcon, _isControlCenter)))
                    {
                        // Execution is queued to the UI thread, since this code may continue on a
                        // thread-pool thread after the await.
                        UIDispathHelper.TryEnqueue(() =>
                        {
                            _device.WindowCastCommand.Execute((hwndIntPtr, windowIcon, _isControlCenter));
                            LogHelper.Debug("MiracastWindowModeViewModel", $"-->Execute Miracast Window WindowIconPath:{windowIcon} IsControlCenter:{_isControlCenter}", ".ctor");
                        });
                    }
                }, () => (CloseWindowCommand?.CanExecute(null) ?? true) && _device.WindowCastCommand.CanExecute((hwndIntPtr, windowIcon, _isControlCenter)));

                var miracaseWindow = new MiracastWindowModel(hwndIntPtr, windowTitle, icon, null, miracastWindowCommand);
                _miracastWindowService.AddWindow(miracaseWindow);
            });
            // The "as" cast gives null if the service returns a collection of another type.
            MiracastModeCollection = _miracastWindowService.GetAllWindow() as ObservableCollection<MiracastWindowModel>;
            LogHelper.Debug("MiracastWindowModeViewModel", $"--->Get MiracastWindowsCollection Count:{MiracastModeCollection.Count} By DeviceId:{deviceTVModel.IdHash}", ".ctor");

        }
        /// <summary>
        /// 窗口投屏的Collection
        /// </summary>
        public ObservableCollection<MiracastWindowModel> MiracastModeCollection { get => _miracastModeCollection; set => SetProperty(ref _miracastModeCollection, value); }
        /// <summary>
        /// 关闭投屏弹框Command
        /// </summary>
        public ICommand CloseWindowCommand { get; set; }
        /// <summary>   
        /// TVndeviceTVModel发生属性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceTVModelPropertyCahnged(object sender, PropertyChangedEventArgs e)
        {

            // Reacts only to connection state changes; None, Error or Disconnected close the
            // dialog.
            if (e.PropertyName == nameof(DeviceTVModel.CurDeviceConnectState))
            {
                if (_device.CurDeviceConnectState == DeviceConnectState.None || _device.CurDeviceConnectState == DeviceConnectState.Error || _device.CurDeviceConnectState == DeviceConnectState.Disconnected)
                {
                    CloseWindowCommand?.Execute(null);
                }
            }
        }
        public void Dispose()
        {
            _device.PropertyChanged -= OnDeviceTVModelPropertyCahnged;
        }
    }
}
