/*
 * Bridges a native handoff engine to the app's UI. Init registers this object with
 * CLRHandoffWrapper, and the engine then calls the interface methods below to show, update and
 * close toasts for transfers, conflicts, app locks and installs, or to open an install-prompt
 * window. The progress toast and the install toast each live in a single field, so a later show
 * replaces the reference that hide and update calls act on. OnScreenAppUpdate tracks mirrored apps
 * by name in onScreenApps and sets the device's synergy state on the UI dispatcher.
 * OnCloseAllMirror runs the cleanup that the latest show queued.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcControlCenter.Views.Dialogs;
using PcManagerSharedLib;
using System;
using PInvoke;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using WinRT.Interop;
using Windows.UI.Notifications;
using NativeApiWrapper;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class HandOffService : IHandOffService, CLRHandoffUIInterfaceUI
    {
        private IToastModel common_vm_;

        /// <summary>
        /// Set by ShowProgressWindow; HideProgressWindow and UpdateProgress act on whichever toast
        /// this field holds at the time.
        /// </summary>
        private IToastModel progress_vm_;
        private HandoffInstallModel install_vm_;

        private INotifyToastUIService ui_service_;

        private IDeviceService deviceService;
        /// <summary>
        /// Maps app name to icon for apps currently mirrored on screen; TryAdd keeps the first icon
        /// if the same name is shown twice without a hide in between.
        /// </summary>
        private ConcurrentDictionary<string, string> onScreenApps;
        /// <summary>
        /// Cleanup built by the latest show event; it clears the device's synergy state and empties
        /// the map, and OnCloseAllMirror runs it once.
        /// </summary>
        private Action OnAllAppClosed;
        /// <summary>
        /// Stays true while the install prompt window is open, so repeated requests do not open a
        /// second window.
        /// </summary>
        private Boolean installDialogIsOpened = false;

        void IBaseUIService.Init()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name ?? "", "Init");

            CLRHandoffWrapper.GetInstance().SetUI(this);

            ui_service_ = IocHelper.Services.GetService<INotifyToastUIService>();
            deviceService = IocHelper.Services.GetService<IDeviceService>();
            onScreenApps = new ConcurrentDictionary<string, string>();
        }

        void CLRHandoffUIInterfaceUI.ShowProgressWindow()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name ?? "", "ShowProgressWindow");

            var title = ResourcesHelper.Resources("HandoffTransferTitle");
            var btn_content = ResourcesHelper.Resources("HandoffTransferButtonContentCancel");
            // Only a title and a cancel-button label are passed; the returned model is kept so
            // that later progress updates and the hide reach this toast.
            progress_vm_ = ui_service_.ShowCommonToast(title, null, null, null, btn_content, null, null, "");
        }

        void CLRHandoffUIInterfaceUI.HideProgressWindow()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name ?? "", "HideProgressWindow");

            ui_service_.CloseToast(progress_vm_);
        }

        void CLRHandoffUIInterfaceUI.UpdateProgress(double transferred, double total)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()?.Name}, transferred: {transferred}, total: {total}", "UpdateProgress");

            // Converts the byte counts to a percentage, e.g. 30 transferred of 120 total gives 25.
            ui_service_.UpdatePropertyValue(progress_vm_, "ProgressBarValue", transferred * 100 / total);
        }

        void CLRHandoffUIInterfaceUI.OnPreemtFailed(int business_type, int reason)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()?.Name}, business_type: {business_type},reason:{reason}", "OnPreemtFailed");

            var title = ResourcesHelper.Resources("SmartShareDesktopConflict/Text");
            var button = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

            common_vm_ = ui_service_.ShowCommonToast(null, title, null, null, button);
        }

        void CLRHandoffUIInterfaceUI.OnScreenAppUpdate(string device_id, string app_name, string icon, bool show)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()?.Name}, device_id: {device_id},app_name:{app_name},icon:{icon}", "OnScreenAppUpdate");

            // The map and the device state are only changed inside the dispatched lambda, so
            // native callbacks are marshalled onto the UI thread first.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (deviceService.GetDevice(device_id, out var device))
                {
                    // A show sets the device to PhoneCast for phones and PadScreenClone otherwise,
                    // and replaces the pending cleanup with one bound to this device.
                    if (show)
                    {
                        // update state to phone or pc
                        device.CurDeviceSynergyStage.SetState(device.CurDeviceType == DeviceType.Phone ? DeviceSynergyState.PhoneCast : DeviceSynergyState.PadScreenClone);

                        // handle all app closed
                        OnAllAppClosed = () =>
                        {
                            // The cleanup is dispatched again because OnCloseAllMirror invokes it
                            // directly on whatever thread calls it.
                            UIDispathHelper.TryEnqueue(() =>
                            {
                                // Clears the same state the show set, choosing it again from the
                                // device type.
                                device.CurDeviceSynergyStage.ClearState(device.CurDeviceType == DeviceType.Phone ? DeviceSynergyState.PhoneCast : DeviceSynergyState.PadScreenClone);
                                onScreenApps.Clear();
                            });
                        };

                        // The app just shown becomes the one displayed for the device.
                        device.CurDeviceSynergyStage.OnScreenApp.Name = app_name;
                        device.CurDeviceSynergyStage.OnScreenApp.Icon = icon;

                        // add to map
                        onScreenApps.TryAdd(app_name, icon);

                    }
                    else
                    {
                        // remove from map
                        onScreenApps.TryRemove(app_name, out _);

                        // update OnScreenApp
                        if (onScreenApps.Count() > 0)
                        {
                            // After a hide, the displayed app falls back to the last entry the map
                            // enumerates; if the map is now empty, the old name and icon stay in
                            // place.
                            var lastItem = onScreenApps.Last();
                            device.CurDeviceSynergyStage.OnScreenApp.Name = lastItem.Key;
                            device.CurDeviceSynergyStage.OnScreenApp.Icon = lastItem.Value;
                        }
                    }
                }
            });
        }

        void CLRHandoffUIInterfaceUI.OnCloseAllMirror()
        {
            // Nulling the delegate after the call makes a second close with no new show in between
            // do nothing.
            this.OnAllAppClosed?.Invoke();
            this.OnAllAppClosed=null;
        }

        void CLRHandoffUIInterfaceUI.OnAppLocked(string app_id)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name + ", app_id: " + app_id, "OnAppLocked");

            var title = ResourcesHelper.Resources("AppLockWarning");
            var button = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

            common_vm_ = ui_service_.ShowCommonToast(null, title, null, null, button);
        }

        void CLRHandoffUIInterfaceUI.ShowInstallYYBWindow(string device_name, string app_name, Boolean need_install_yyb)
        {
            // Drops the request while a prompt window is already open; the Closed handler below
            // resets the flag.
            if (installDialogIsOpened)
            {
                return;
            }
            installDialogIsOpened = true;

            var window = new WindowBase(0, 0, 400, 600);
            var viewmodel = new HandoffViewModel();
            viewmodel.DeviceName = device_name;
            viewmodel.AppName = app_name;
            viewmodel.DialogType = need_install_yyb ? global::PcControlCenter.Helper.EnumDefinition.HandoffDialogType.InstallYYB : global::PcControlCenter.Helper.EnumDefinition.HandoffDialogType.Normal;

            // Both buttons report the user's choice to the native side with the app name, false
            // for cancel and true for download, then close the window, which also clears the open
            // flag.
            viewmodel.CancleCommand = new RelayCommand(() =>
            {
                CLRHandoffWrapper.GetInstance().DownloadApp(app_name, false);
                window.Close();
            });
            viewmodel.DownloadCommand = new RelayCommand(() =>
            {
                CLRHandoffWrapper.GetInstance().DownloadApp(app_name, true);
                window.Close();
            });

            window.Content = new HandoffInstallPage(viewmodel);
            // The window is created at 400 by 600, then resized to fit the install page.
            window.ModifyWindowSize(380, 181);
            
            window.Closed += (s, e) =>
            {
                installDialogIsOpened = false;
            };

            window.Activate();

            //set window to top
            var hWnd = WindowNative.GetWindowHandle(window);

            // SWP_NOSIZE and SWP_NOMOVE make SetWindowPos ignore the zero coordinates, so the call
            // only lifts the activated window into the topmost band.
            uint nFlags = (uint)(PInvoke.User32.SetWindowPosFlags.SWP_NOSIZE | PInvoke.User32.SetWindowPosFlags.SWP_NOMOVE | PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW);
            PInvoke.User32.SetWindowPos(hWnd, PInvoke.User32.SpecialWindowHandles.HWND_TOPMOST,
                    0, 0, 0, 0,
                    (PInvoke.User32.SetWindowPosFlags)nFlags);
        }


        void CLRHandoffUIInterfaceUI.ShowInstallingWindow(string app_name, string icon)
        {
            // Each call creates a fresh model; its close action cancels the native download and
            // closes this same model.
            install_vm_ = new HandoffInstallModel();
            install_vm_.Title = app_name;
            // new Uri throws if icon is not an absolute URI string.
            install_vm_.Icon = new Uri(icon);
            install_vm_.SetToastCloseAction(() =>
            {
                CLRHandoffWrapper.GetInstance().CancelDownloadApp();
                ui_service_.CloseToast(install_vm_);
            });

            ui_service_.ShowCommonToast(install_vm_);
        }

        void CLRHandoffUIInterfaceUI.UpdateInstallingProgress(double transferred, double total, double percent, string status)
        {
            if (install_vm_ != null)
            {
                // Updates are ignored until ShowInstallingWindow has created a model.
                ui_service_.UpdatePropertyValue(install_vm_, "InstallStatus", status);
                ui_service_.UpdateProgressValue(install_vm_, transferred, total, "MB");
            }
        }

        void CLRHandoffUIInterfaceUI.CloseInstallingWindow()
        {
            // Does nothing if no installing toast has been shown yet.
            if (install_vm_ != null)
            {
                ui_service_.CloseToast(install_vm_);
            }
        }
    }
}
