/*
 * Business layer that drives the native subtitle library and turns its callbacks into UI actions.
 * StartSubtitleWork checks connectivity, registers the business-event callback and asks the
 * library for an account. Account events then either show login dialogs or, when a token arrives,
 * open or restart the main window through a messenger message handled on the UI thread. Capture,
 * language, translation and export calls are passed to DllHelper with logging, and capture start
 * and stop register and unregister the data and event callbacks around the native work.
 */
using CommunityToolkit.Mvvm.Messaging;
using SubtitleTranscription.DialogManager;
using SubtitleTranscription.Utils;
using System;
using System.Runtime.InteropServices;
using Windows.Networking.Connectivity;

namespace SubtitleTranscription.WorkManager
{
    class BusinessImplement : IBusiness
    {
        private string loginParam = "";
        private string tag= "BusinessImplement";
        private System.Action cancelAction;
        private System.Action loginAction;
        private System.Action retryAction;
        private MainWindow mainWindow;
        /// <summary>
        /// The constructor wires up callbacks but starts nothing. It also registers with
        /// WeakReferenceMessenger, which holds this object only weakly, so the handler lives only
        /// as long as something, such as the InterfaceManager singleton, references this instance.
        /// </summary>
        public BusinessImplement()
        {
            // Keeping the delegates in DllHelper's static fields keeps them alive while native
            // code may still call them. The same instances must be passed to the matching UnReg
            // calls.
            DllHelper.OnArriveNewDataDelegate = new DllHelper.ArriveNewData(OnArriveNewData);
            DllHelper.OnAivsEventInvokeDelegate = new DllHelper.AivsEventInvoke(OnAivsEvenInvoke);
            DllHelper.OnBusinessEventInvokeDelegate = new DllHelper.BusinessEventInvoke(OnBusinessEventInvoke);

            // This is the first and third action of every dialog shown here and also runs on login
            // rejection. It unregisters business events before releasing the window; if no window
            // is open, only the unregistering happens.
            cancelAction = () =>
            {
                DllHelper.UnRegBusinessEventCallback(DllHelper.OnBusinessEventInvokeDelegate);
                mainWindow?.ExitAndRelease();
            };
            loginAction = () =>
            {
                DllHelper.TryLoginAccountWithParam(loginParam);
            };
            retryAction = () =>
            {
                // This goes through InterfaceManager, so if BusinessFunction has been replaced,
                // the replacement handles the retry instead of this instance.
                InterfaceManager.GetInstance().BusinessFunction.StartSubtitleWork();
            };
            // kAuthTokenGet sends this on the UI thread: the window opens and is remembered until it
            // has closed. Logged in again with the window open (kAccountLogout stopped the work),
            // capture starts again.
            WeakReferenceMessenger.Default.Register<MainWindow.SubtitleTranscriptionEvent>(this, (recipient, message) =>
            {
                if (mainWindow == null)
                {
                    mainWindow = new MainWindow();
                    mainWindow.WindowCloseCompleted = () => mainWindow = null;
                }
                else
                {
                    mainWindow.ViewModel.StartSubtitleWork();
                }
                mainWindow.Activate();
            });
        }
        public void StartSubtitleWork()
        {
            // A null connection profile leaves status null, which fails the comparison. Only full
            // InternetAccess goes ahead; LocalAccess or ConstrainedInternetAccess show the
            // no-network dialog.
            NetworkConnectivityLevel? status = NetworkInformation.GetInternetConnectionProfile()?.GetNetworkConnectivityLevel();
            if(status == NetworkConnectivityLevel.InternetAccess)
            {
                // The callback is registered before TryGetAccount so that account events it
                // triggers reach OnBusinessEventInvoke.
                DllHelper.RegBusinessEventCallback(DllHelper.OnBusinessEventInvokeDelegate, IntPtr.Zero);
                DllHelper.TryGetAccount();
            }
            else
            {
                //无网络连接
                InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet, cancelAction, retryAction, cancelAction);
            }
        }

        public void ReStartSubtitleWork()
        {
            // Capture stops before the login dialog appears, and loginAction then retries the
            // login with loginParam.
            DllHelper.StopWork();
            InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MiLoginInfo, cancelAction, loginAction, cancelAction);
        }

        public void StopSubtitleWork()
        {
            // Closing is queued to the UI dispatcher so this method can be called from a non-UI
            // thread; if no window is open, nothing happens.
            UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
            {
                mainWindow?.Close();
            });
        }

        /// <summary>
        /// The language, source, resume, suspend, stop and translation calls only post to the
        /// library and always return true; CaptureStart is the only one that can report failure.
        /// </summary>
        public bool AudioLanguageSet(DllHelper.LanguageType type)
        {
            LogHelper.Info(tag, $"AudioLanguageSet,LanguageType:{type}");
            DllHelper.PostSwitchLangu(type);
            return true;
        }

        public bool AudioSourceSet(DllHelper.FuncType type)
        {
            LogHelper.Info(tag, $"AudioSourceSet,FuncType:{type}");
            DllHelper.PostSwitchAudioSource(type);
            return true;
        }

        public bool CaptureResume()
        {
            LogHelper.Info(tag, $"CaptureResume");
            DllHelper.ResumeWork();
            return true;
        }

        public bool CaptureStart(DllHelper.FuncType type)
        {

            LogHelper.Info(tag, $"CaptureStart,FuncType:{type}");
            // The data and event callbacks are registered only after the library accepts the
            // start; when it returns false, nothing is registered.
            if (DllHelper.StartWork(type))
            {
                DllHelper.RegSubtitleDataArrivedCallback(DllHelper.OnArriveNewDataDelegate, IntPtr.Zero);
                DllHelper.RegSubtitleAivsEventCallback(DllHelper.OnAivsEventInvokeDelegate, IntPtr.Zero);
                return true;
            }
            return false;
        }

        public bool CaptureStop()
        {
            LogHelper.Info(tag, $"CaptureStop");
            // Work stops first and then the callbacks are removed, using the same delegate
            // instances that CaptureStart registered.
            DllHelper.StopWork();
            DllHelper.UnRegSubtitleDataArrivedCallback(DllHelper.OnArriveNewDataDelegate);
            DllHelper.UnRegSubtitleAivsEventCallback(DllHelper.OnAivsEventInvokeDelegate);
            return true;
        }

        public bool CaptureSuspend()
        {
            LogHelper.Info(tag, $"CaptureSuspend");
            DllHelper.SuspendWork();
            return true;
        }

        public DllHelper.ExportResult SubtitleExport(string destDir, bool exportAudio, IntPtr destFile)
        {
            LogHelper.Info(tag, $"SubtitleExport,destDir:{destDir},exportAudio:{exportAudio}");
            var result = DllHelper.ExportSubtitleFile(destDir,exportAudio, destFile);
            return result;
        }

        public void CancleSubtitleExport()
        {
            LogHelper.Info(tag, $"CancleSubtitleExport");
            DllHelper.CancelExportSubtitleFile();
        }

        public bool SubtitleTranslationSwitch(bool flag)
        {
            LogHelper.Info(tag, $"SubtitleTranslationSwitch,checked:{flag}");
            DllHelper.PostSwitchTranslationChecked(flag);
            return true;
        }
        void OnArriveNewData(IntPtr originTxt, IntPtr translationTxt, ref int segId, IntPtr context)
        {
            // Interpolating the IntPtr logs the pointer's numeric value, not the text it points
            // to.
            LogHelper.Debug(tag, $"OnArriveNewData{originTxt}");
            // A zero pointer converts to null. segId is passed on by reference, so a value written
            // by NewDataArrived flows back to the native caller.
            InterfaceManager.GetInstance().UIFunction.NewDataArrived(Marshal.PtrToStringUni(originTxt), Marshal.PtrToStringUni(translationTxt), ref segId);
        }
        void OnAivsEvenInvoke(DllHelper.AivsEventType type, IntPtr context)
        {
            // Only kEmptyDataTimeout is handled, and it switches the UI to suspend mode;
            // kRefreshAutoToken has no effect.
            if(type== DllHelper.AivsEventType.kEmptyDataTimeout)
            {
                LogHelper.Info(tag, $"OnEmptyDataTimeout");
                InterfaceManager.GetInstance().UIFunction.CaptureSuspendMode();
                return;
            }
        }

        void OnBusinessEventInvoke(DllHelper.BusinessEventType type, IntPtr context)
        {
            LogHelper.Info(tag, $"OnBusinessEventInvoke,BusinessEventType:{type}");
            // This runs on whatever thread the library calls from. kAuthTokenGet and
            // kAccountLoginReject move their work to the UI dispatcher, while the other cases call
            // UIFunction directly.
            switch (type)
            {
                case DllHelper.BusinessEventType.kSuspendWork:
                    {
                        InterfaceManager.GetInstance().UIFunction.CaptureSuspendMode();
                        break;
                    }
                case DllHelper.BusinessEventType.kResumeWork:
                    {
                        InterfaceManager.GetInstance().UIFunction.CaptureResumeMode();
                        break;
                    }
                case DllHelper.BusinessEventType.kAuthTokenGet:
                    {
                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                        {
                            WeakReferenceMessenger.Default.Send(new MainWindow.SubtitleTranscriptionEvent());
                        });
                        break;
                    }
                case DllHelper.BusinessEventType.kNeedAccountLogin:
                    {
                        InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MiLoginInfo, cancelAction, loginAction, cancelAction);
                        break;
                    }
                case DllHelper.BusinessEventType.kAccountLogout:
                    {
                        // A logout stops capture and asks for login again, but leaves the window
                        // open.
                        ReStartSubtitleWork();
                        break;
                    }
                case DllHelper.BusinessEventType.kAccountLoginFailed:
                    {
                        InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.MiLoginFailed, cancelAction, loginAction, cancelAction);
                        break;
                    }
                case DllHelper.BusinessEventType.kAccountLoginReject:
                    {
                        // On rejection, the records for all three login dialog types are cleared
                        // before cancelAction unregisters events and releases the window.
                        UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
                        {
                            ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.MiLoginInfo, true);
                            ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.MiLoginFailed, true);
                            ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.MiLoginFailedCauseNet, true);
                            cancelAction?.Invoke();
                        });
                        break;
                    }
            }
        }
    }
}
