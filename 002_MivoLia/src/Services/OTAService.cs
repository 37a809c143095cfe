/*
 * Connects the update module's callbacks to the WinUI interface through a lazily created singleton
 * that registers itself with UpdateBusinessCLRWrapper when constructed. When an update is
 * reported, by an automatic install notice or by a manual check that finds a newer version, the
 * version and change log are stored in fields. The UI thread then opens the shared OTA content
 * dialog if the startup window is visible, or the reused corner toast if it is not. The toast's
 * update button asks the wrapper for the package, and the package callback starts the install,
 * waits for the installer process and reports result codes through OTAViewModel. A separate path
 * shows the privacy authorization and retries the update check once, five minutes later.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using SolleRa;
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using PrivacyClrWrapper;
using MivoLia.Pages;
using MivoLia.ViewModels;
using Windows.UI;
using Microsoft.UI.Xaml.Media.Imaging;

namespace MivoLia.Services 
{
    /// <summary>
    /// The constructor registers this object as the UI wrapper, so the overrides below receive the
    /// update events; fields they write are read later inside lambdas queued to the UI thread,
    /// which see the values current when they run.
    /// </summary>
    public class OTAService : UpdateUICLRWrapper
    {
        /// <summary>
        /// Holds the inverse of can_skip from the last reported update; true removes the dismiss
        /// button from the toast and selects the enforce state in the dialog.
        /// </summary>
        public bool IsEnforceUpdate;
        /// <summary>
        /// Set to true on every automatic notice but on a manual check only when the offered
        /// version is newer; cleared when the user clicks update in the toast.
        /// </summary>
        public bool IsHasUpdata;
        
        /// <summary>
        /// The first call runs the field initializers and the constructor, so the IoC container
        /// must already resolve INotifyToastUIService by then.
        /// </summary>
        public static OTAService GetInstance()
        {
            return _instance.Value;
        }
        /// <summary>
        /// Set back to true by the delayed check in ShowMiServiceAuthorizationWindowsAndCheckUpdate
        /// once consent is given.
        /// </summary>
        public bool IsStartCheckUpdate = true; 

        /// <summary>
        /// One toast model is reused for every corner notification;
        /// ShowUpdateWindowOnLowerRightCorner closes it before refilling it, so only one update
        /// toast is open at a time.
        /// </summary>
        public IToastModel UpdateWindowOnLowerRightCornerModel =
            IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(NotifyToastType.CommonNotifyType);
        
        private OTAViewModel _otaViewModel = OTAViewModel.GetInstance();
        private string _updateVersion = "";
        private string _updateChangeLogs = "";
        /// <summary>
        /// 5 × 60 × 1000 = 300000 milliseconds, used as the wait before rechecking privacy consent.
        /// </summary>
        private readonly int _fiveMinutesLater = 5 * 60 * 1000;
        
        public OTAService()
        {
            // Passes this instance to the business wrapper so that its update events reach the
            // overrides in this class.
            UpdateBusinessCLRWrapper.GetInstance().SetUpdateUICLRWrapperPtr(this);
        }
        
        public override void OnAutoInstallUpdate(string version, string change_logs, bool can_skip)
        {
            IsHasUpdata = true;
            LogHelper.Debug(LogConsts.AppTag,
                $" OTA  OnAutoInstallUpdate version is {version} change_logs :{change_logs} , IsEnforceUpdate : {can_skip}");
            if (_updateVersion != null)
            {
                _updateVersion = null;
            }
            if (_updateChangeLogs != null)
            {
                _updateChangeLogs = null;
            }
            // can_skip false means the user may not dismiss, so the update is treated as enforced.
            IsEnforceUpdate = !can_skip;
            _updateVersion = version;
            _updateChangeLogs = change_logs;
            // The fields are assigned before queuing, so the queued lambda and the show methods it
            // calls read this update's version and change log.
            UIDispathHelper.TryEnqueue(()=>
            {
                // A visible startup window gets the modal dialog; otherwise the update is
                // announced through the corner toast.
                if (App.Current.StartupWindow.Visible)
                {
                    LogHelper.Debug(LogConsts.AppTag," OTA  OnAutoInstallUpdate ShowUpdateWindows");
                    ShowUpdateWindows();
                }
                else
                {
                    LogHelper.Debug(LogConsts.AppTag," OTA  OnAutoInstallUpdate ShowUpdateWindowOnLowerRightCorner");
                    ShowUpdateWindowOnLowerRightCorner();
                }
            });

        }

        public override void OnManualCheckTimeout()
        {
            LogHelper.Debug(LogConsts.AppTag," OTA OnManualCheckTimeout ");
        }

        public override void OnManualCheckUpdate(string version, string change_logs, bool can_skip)
        {
            if (_updateVersion != null)
            {
                _updateVersion = null;
            }
            if (_updateChangeLogs != null)
            {
                _updateChangeLogs = null;
            }

            _updateVersion = version;
            _updateChangeLogs = change_logs;
            
            // The running version comes from the executing assembly and is stored on the view
            // model so the up-to-date branch can report it.
            var v = Assembly.GetExecutingAssembly().GetName();
            OTAViewModel.GetInstance()._currentVersion = v.Version.ToString();
            UIDispathHelper.TryEnqueue(() =>
            {
                OTAViewModel.GetInstance().UpdateVersion = version;
            });
            LogHelper.Debug(LogConsts.AppTag,
                $" OTA  OnManualCheckUpdate new version: {version}  oldVersion:{v.Version.ToString()}  change_logs :{change_logs} , IsEnforceUpdate : {!can_skip}");
            if (v.Version.CompareTo(new System.Version(version)) >= 0)
            {
                LogHelper.Debug(LogConsts.AppTag,
                    $" OTA  OnManualCheckUpdate  IsStartCheckUpdate and is Lastestversion that version : {version} change_logs :{change_logs} , IsEnforceUpdate : {!can_skip}");
                // No window is shown in this branch, and IsHasUpdata and IsEnforceUpdate keep
                // their earlier values.
                OTAViewModel.GetInstance().PostResponseToWeb(2, OTAViewModel.GetInstance()._currentVersion);
            }
            else
            {
                // The flags are set before queuing because ShowUpdateWindows and the toast read
                // IsEnforceUpdate when they build their buttons and state.
                IsHasUpdata = true;
                IsEnforceUpdate = !can_skip;
                UIDispathHelper.TryEnqueue(() =>
{
    if (App.Current.StartupWindow.Visible)
    {
        LogHelper.Debug(LogConsts.AppTag,
            " OTA  OnManualCheckUpdate ShowUpdateWindows");
        ShowUpdateWindows();
    }
    else
    {
        LogHelper.Debug(LogConsts.AppTag,
            " OTA  OnManualCheckUpdate ShowUpdateWindowOnLowerRightCorner");
        ShowUpdateWindowOnLowerRightCorner();
    }
});
            }
        }
        
        
        public override void OnManualRequestPackege(bool result, string path)
        {
            LogHelper.Debug(LogConsts.AppTag,
                $" OTA OnManualRequestPackege result: {result},path:{path}");
            if (result)
            {
                LogHelper.Debug(LogConsts.AppTag,
                    " OTA OnManualRequestPackege HandleInstallPackege");
                // A true result is taken to mean the installer process was created; false reports
                // code 0 to the view model without watching any process.
                bool processCreateResult = UpdateBusinessCLRWrapper.GetInstance().HandleInstallPackege();
                LogHelper.Debug(LogConsts.AppTag, "processCreateResult");
                if (processCreateResult)
                {
                    LogHelper.Debug(LogConsts.AppTag, "processCreateResult success");
                    // The process is looked up by the package file name without extension, so a
                    // path ending in Setup.exe watches a process named Setup.
                    string processName = System.IO.Path.GetFileNameWithoutExtension(path);
                    // Wait blocks the calling thread until the installer exits, or returns at once
                    // if no process with that name is found.
                    MonitorProcessExit(processName).Wait();
                }
                else
                {
                    LogHelper.Debug(LogConsts.AppTag, "processCreateResult fail");
                    OTAViewModel.GetInstance().PostAutoInstallUpdateAndStartUpCheckUpdateResponse(0);
                }
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, "installation package download failed");
                // Network state only adds a log line here; code 4 is posted whether or not the
                // network is up.
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    LogHelper.Debug(LogConsts.AppTag, "network disconnection");
                }
                OTAViewModel.GetInstance().PostAutoInstallUpdateAndStartUpCheckUpdateResponse(4); // download fail
            }

        }
        
        public async Task MonitorProcessExit(string processName)
        {
            // Only the first process with a matching name is watched; if none is running, the
            // method returns without posting any response.
            Process[] processes = Process.GetProcessesByName(processName);

                Process? mainProcess = processes.FirstOrDefault();

                if (mainProcess != null)
                {
                    await MonitorProcessExitAsync(mainProcess);
                }

        }
        
        private static async Task MonitorProcessExitAsync(Process process)
        {
            // WaitForExit blocks, so it runs on a thread-pool thread and the returned task
            // completes once the process has exited.
            await Task.Run(() =>
            {
                try
                {
                    LogHelper.Debug(LogConsts.AppTag,
                        $"正在监控进程: {process.ProcessName}, 进程ID: {process.Id}");
                    
                    process.WaitForExit();
                    // Posted after exit whatever the installer's exit code was.
                    OTAViewModel.GetInstance().PostAutoInstallUpdateAndStartUpCheckUpdateResponse(0); // success
                    LogHelper.Debug(LogConsts.AppTag,
                        $"进程 {process.ProcessName} (ID: {process.Id}) 已退出。");
                }
                catch (Exception e)
                {
                    // Failures are only logged, so no result code reaches the view model on this
                    // path.
                    LogHelper.Debug(LogConsts.AppTag, "无法监控进程 " + process.ProcessName + "，错误: " + e.Message);
                }
            });
        }


        /// <summary>
        /// This method only asks the wrapper to check and changes no state in this class.
        /// </summary>
        public void CheckUpdate()
        {
            LogHelper.Debug(LogConsts.AppTag," OTA CheckUpdate Start");
            UpdateBusinessCLRWrapper.GetInstance().HandleCheckUpdateInfo();
            LogHelper.Debug(LogConsts.AppTag," OTA CheckUpdate end");
        }

        public void ShowUpdateWindowOnLowerRightCorner()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // Closing first keeps the reused model from staying open with an earlier version's
                // content before it is refilled.
                IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(UpdateWindowOnLowerRightCornerModel);
                LogHelper.Debug(LogConsts.AppTag,$" OTA ShowUpdateWindowOnLowerRightCorner  version :{_updateVersion}  change_logs :{_updateChangeLogs} ,is_enforce_update {IsEnforceUpdate}");
                // Local copies are taken on the UI thread, inside the queued lambda, just before
                // the toast is filled.
                var updateVersion = _updateVersion;
                var updateChangeLogs = _updateChangeLogs;
                UpdateWindowOnLowerRightCornerModel.SetToastMain(updateVersion, updateChangeLogs, new Uri("ms-appx:///Assets/NotifyIcon.ico"), VerticalAlignment.Center);
                var leftButtonContent = ResourcesHelper.MainResources("UpdateWindowOnLowerRightCornerLeftButtonContent");
                var rightButtonContent = ResourcesHelper.MainResources("UpdateWindowOnLowerRightCornerRightButtonContent");
                // For an enforced update the left content and left action are null, so the toast
                // offers only the update button.
                if (IsEnforceUpdate)
                {
                    UpdateWindowOnLowerRightCornerModel.SetToastButton(null, rightButtonContent,null,
                        () =>
                        {
                             UpdateBusinessCLRWrapper.GetInstance().HandleRequestPackege();
                             // IsHasUpdata is cleared right after the package is requested, before
                             // any install result arrives.
                             IsHasUpdata = false;
                             LogHelper.Debug(LogConsts.AppTag, $" OTA ShowUpdateWindowOnLowerRightCorner EnforceUpdate click update");
                             GlobalHelper.OTAContentDialog.Hide();
                        }, null,true,true
                    );
                }
                else
                {
                    UpdateWindowOnLowerRightCornerModel.SetToastButton(leftButtonContent,rightButtonContent,
                        ()=>
                        {
                            // The dismiss button only hides the shared OTA dialog; no package is
                            // requested and IsHasUpdata stays true.
                            GlobalHelper.OTAContentDialog.Hide();
                        },
                        ()=>
                        {
                            UpdateBusinessCLRWrapper.GetInstance().HandleRequestPackege();
                            IsHasUpdata = false;
                            LogHelper.Debug(LogConsts.AppTag, $" OTA ShowUpdateWindowOnLowerRightCorner click update");
                            GlobalHelper.OTAContentDialog.Hide();
                        },null,true,true
                        );
                }
                IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(UpdateWindowOnLowerRightCornerModel);
            });
        }

        public void ShowUpdateWindows()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // IsLoaded is true while the shared dialog is in the visual tree, so returning
                // here keeps ShowAsync from being called on a dialog that is already open.
                if (GlobalHelper.OTAContentDialog.IsLoaded)
                {
                    LogHelper.Debug(LogConsts.AppTag," OTA ShowUpdateWindows is showed");
                    return;
                }
                LogHelper.Debug(LogConsts.AppTag," OTA ShowUpdateWindows and is_enforce_update: " + IsEnforceUpdate);
                OTAPage otaPage = new OTAPage();
                if (IsEnforceUpdate)
                {
                    OTAViewModel.GetInstance().OTAState = OTAState.KOTAEnforceUpdate;
                }
                else
                {
                    OTAViewModel.GetInstance().OTAState = OTAState.kOTAUpdate;
                }
                OTAViewModel.GetInstance().OTAUpdateContent = _updateChangeLogs;
                // WinUI 3 desktop apps must set a XamlRoot on a ContentDialog before ShowAsync,
                // here the startup window's.
                GlobalHelper.OTAContentDialog.XamlRoot = App.Current.StartupWindow.GetXamlRoot();
                GlobalHelper.OTAContentDialog.Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style;
                GlobalHelper.OTAContentDialog.Content = otaPage;
                // Alpha 254 gives an almost fully opaque white background.
                var background = new SolidColorBrush(Color.FromArgb(254,255,255,255));
                GlobalHelper.OTAContentDialog.Background = background;
                try
                {
                    // ShowAsync is not awaited, so only exceptions thrown synchronously reach the
                    // catch below.
                    GlobalHelper.OTAContentDialog.ShowAsync();
                    LogHelper.Debug(LogConsts.AppTag," OTA ShowUpdateWindows  GlobalHelper.OTAContentDialog.ShowAsync();");
                }
                catch (Exception e)
                {
                    LogHelper.Debug(LogConsts.AppTag,$" OTA ShowUpdateWindows Exception {e}");
                }
                
                /////show 埋点
                TrackEventPropertiesWrapper eventPropertiesWrapper = new TrackEventPropertiesWrapper();
                eventPropertiesWrapper.AddProperty("tip", "1262.13.0.1.29776");
                eventPropertiesWrapper.AddProperty("app_name", "示例电脑管家");
                // The expose event comes after the try block, so it is sent even when ShowAsync
                // threw.
                OneTrackWrapper.GetInstance().TrackEvent("expose", eventPropertiesWrapper);
            });
        }

        /// <summary>
        /// Shows the authorization prompt, then checks consent once after five minutes on a
        /// thread-pool thread; if consent is still missing, this method schedules no further check.
        /// </summary>
        public void ShowMiServiceAuthorizationWindowsAndCheckUpdate()
        {
            LogHelper.Debug(LogConsts.AppTag," OTA CheckUpdate But MiservicePrivacy is not Agree");
            PrivacyController.ShowMiServiceAuthorization();
            Task.Run(async () =>
            {
                await Task.Delay(_fiveMinutesLater);
                LogHelper.Debug(LogConsts.AppTag,
                    "OTA CheckUpdate when MiservicePrivacy not Agree On fiveMinutesLater");
                if (PrivacyService.GetInstance().IsAgreeMiservicePrivacy())
                {
                    // CheckUpdate runs here on the thread-pool thread, not on the UI thread.
                    CheckUpdate();
                    IsStartCheckUpdate = true;
                    LogHelper.Debug(LogConsts.AppTag,
                        "OTA CheckUpdate _isStartCheckUpdate On fiveMinutesLater");
                }
            
            });
            
        }

        /// <summary>
        /// Unlike ShowUpdateWindows this has no IsLoaded guard, and it uses the minimum-height
        /// dialog style with a MinHeight of 100.
        /// </summary>
        private void ShowLatestWindows(string version)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(LogConsts.AppTag," OTA ShowLatestWindows  version:" + version);
                OTAPage otaPage = new OTAPage();
                OTAViewModel.GetInstance().OTAState = OTAState.kOTAlatest;
                GlobalHelper.OTAContentDialog.XamlRoot = App.Current.StartupWindow.GetXamlRoot();
                GlobalHelper.OTAContentDialog.Style = Microsoft.UI.Xaml.Application.Current.Resources["MinHeightContentDialogStyle"] as Microsoft.UI.Xaml.Style;
                GlobalHelper.OTAContentDialog.MinHeight = 100;
                GlobalHelper.OTAContentDialog.Content = otaPage;
                var background = new SolidColorBrush(Color.FromArgb(254,255,255,255));
                GlobalHelper.OTAContentDialog.Background = background;
                GlobalHelper.OTAContentDialog.ShowAsync();
            });
        }
        
        /// <summary>
        /// Lazy's default thread-safety mode builds exactly one instance even when several threads
        /// call GetInstance first at the same time.
        /// </summary>
        private static Lazy<OTAService> _instance = new Lazy<OTAService>(() => new OTAService());
        
    }
}
