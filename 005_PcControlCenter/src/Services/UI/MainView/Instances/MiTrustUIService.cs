/*
 * Receives trust-authentication dialog requests from the native MiTrust business wrapper and shows
 * them as common notification toasts. Init resolves the toast service and then registers this
 * object as the wrapper's UI callback, so it must run before any callback arrives. Both callbacks
 * post their work to the UI dispatcher. There, the show path closes any toast still queued, builds
 * a new one whose title, text, buttons and timeout depend on the dialog type, and queues it, while
 * the close path dequeues and closes it. The static shown flag and curtype together suppress
 * repeated requests of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolleRa;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using static SolleRa.MiTrustDialogTypeWrapper;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class MiTrustUIService : IMiTrustUIService, MiTrustUICLRWrapper
    {
        private IToastModel _model;

        /// <summary>
        /// Holds the toast currently on screen. The show path dequeues before it enqueues and the
        /// close path only dequeues, so as long as both run on the UI thread it holds at most one
        /// model.
        /// </summary>
        private Queue<IToastModel> _models_queue = new();

        private INotifyToastUIService? _uiService = null;

        /// <summary>
        /// Static, so every instance shares it. It is set true after a toast is shown and cleared
        /// by every button and timeout action below.
        /// </summary>
        private static bool permissionauthenticationwindowShow = false;

        /// <summary>
        /// Type of the last toast shown; each new request is compared with it to drop duplicates.
        /// </summary>
        private MiTrustDialogTypeWrapper curtype;

        public void Init()
        {
            // The callbacks use _uiService without a null check, so it is resolved before this
            // object is handed to the wrapper, which can call back as soon as it holds the
            // pointer.
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            MiTrustBusinessCLRWrapper.GetInstance().SetMiTrustUICLRWrapperPtr(this);
        }

        /// <summary>
        /// May be called off the UI thread; all toast work and every field update happen inside the
        /// dispatched lambda, which keeps the queue and flags on one thread.
        /// </summary>
        void MiTrustUICLRWrapper.OnShowPermissionAuthenticationToast(string devicename, MiTrustDialogTypeWrapper type)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogDebug("-->onTrack:OnExposeMiTrustWindowPage");

                //检查是否已经显示过相同类型的对话框
                if (permissionauthenticationwindowShow && curtype == type && curtype != Wrapper_Type_Unknow)
                {
                    // Reached when a toast is flagged shown and the request has the same known
                    // type. Unknow always passes, and after the close callback resets curtype the
                    // same type passes again.
                    LogDebug($"-->OnShowPermissionAuthenticationToast already show content type:{type}");
                    return;
                }

                int time;
                string title;
                string content;

                // A single dequeue is enough because the queue never holds more than one model;
                // the old toast is closed before the new one appears.
                if (_models_queue.Count() != 0)
                {
                    IToastModel toastModelold = _models_queue.Dequeue();
                    _uiService.CloseToast(toastModelold);
                }

                LogInfo("[MiTrust] OnShowPermissionAuthenticationToast begin");
                //and open dialog;
                curtype = type;

                // Defaults are a 5 second timeout and the title and text for the type; both
                // lookups return an empty string for types missing from their switch.
                IToastModel newToastModel = _uiService.GenerateToastModel(NotifyToastType.CommonNotifyType);
                time = 5;
                title = EnumTitleByMiTrustDialogType(type);
                content = EnumContentByMiTrustDialogType(type, devicename);

                // Each action clears the shown flag and closes this toast but leaves the model in
                // _models_queue, so the next show or close callback dequeues it and calls
                // CloseToast on it again.
                Action CloseToastCancelClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                    MiTrustBusinessCLRWrapper.GetInstance().HandleCancelAuthentication();
                };
                Action CloseToastConfirmClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                };
                Action CloseToastCloseClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                };
                Action CloseCancelToastCloseClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                };
                Action CancelConfirmClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                    MiTrustBusinessCLRWrapper.GetInstance().HandleCancelAuthentication();
                };

                // The only action that starts access authentication; it is wired to the Go verify
                // button.
                Action CancelToastConfirmClauseActions = () =>
                {
                    permissionauthenticationwindowShow = false;
                    _uiService.CloseToast(newToastModel);
                    MiTrustBusinessCLRWrapper.GetInstance().HandleStartAccessAuthentication();
                };

                newToastModel.SetToastMain(title, content);
                // Account_Inaccessible is the only type with two buttons and a 60 second timeout.
                // Both Cancel and the extra close action cancel authentication, and Go verify
                // starts it.
                if (type.Equals(Wrapper_Type_Account_Inaccessible))
                {
                    time = 60;
                    string vCancelText = ResourcesHelper.Resources("CancelButton/Text");
                    string vGotitText = ResourcesHelper.Resources("GoVerify/Text");
                    newToastModel.SetToastButton(vCancelText, vGotitText, CloseToastCancelClauseActions, CancelToastConfirmClauseActions, CancelConfirmClauseActions);
                }
                else
                {
                    string vGotitText = ResourcesHelper.Resources("GotitText");
                    // Every other type gets a single Got it button whose actions only close the
                    // toast, without calling back into the business wrapper.
                    newToastModel.SetToastButton(null, vGotitText, null, CloseToastConfirmClauseActions, CloseToastCloseClauseActions);
                }

                // These five types get no timeout here, so a button, the close callback or the
                // next show request closes them. For the rest, the timeout action only closes the
                // toast and does not cancel authentication.
                if (type != Wrapper_Type_Opendialog && type != Wrapper_Type_Close_timeout
                    && type != Wrapper_Type_Close_authfailed && type != Wrapper_Type_Close_insufficient
                    && type != Wrapper_Type_LocalAIsearch)
                {
                    newToastModel.SetToastTimeout(time, CloseCancelToastCloseClauseActions, true);
                }

                // Queued before showing, so a close callback dispatched after this finds the
                // model.
                _models_queue.Enqueue(newToastModel);

                _uiService.ShowCommonToast(newToastModel);

                // Set only after the toast is shown, so the duplicate check applies from the next
                // request on.
                permissionauthenticationwindowShow = true;
                LogInfo("[MiTrust] OnShowPermissionAuthenticationToast end;");
            }));
        }



        /// <summary>
        /// Runs through the UI dispatcher, like the show path. It leaves
        /// permissionauthenticationwindowShow as it is, but resets curtype to Unknow, so the next
        /// request of the same type is not dropped.
        /// </summary>
        void MiTrustUICLRWrapper.OnClosePermissionAuthenticationToast(MiTrustDialogTypeWrapper type)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                // With nothing queued there is nothing to close, and curtype is left unchanged.
                if (_models_queue.Count() == 0)
                {
                    LogDebug($"-->OnClosePermissionAuthenticationToast already show content type:{type},models_queue is num");
                    return;
                }

                LogDebug($"-->OnClosePermissionAuthenticationToast close dialog type:{type}");
                IToastModel toastModel = _models_queue.Dequeue();
                _uiService.CloseToast(toastModel);
                curtype = Wrapper_Type_Unknow;
            }));
        }

        /// <summary>
        /// Maps a dialog type to its title resource. Most types use a key made from the type's text
        /// form followed by 'title/Text'. The two guest wait types share the PIN tip title, and
        /// timeout and authfailed share the risk title. Any other type gives an empty string.
        /// </summary>
        private string EnumTitleByMiTrustDialogType(MiTrustDialogTypeWrapper type)
        {
            string title = string.Empty;
            switch (type)
            {
                case Wrapper_Type_Opendialog:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_AccesswaitAuth:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_WaitAccesssAuth:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_WaitHostCheck:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_WaitGuestCheck:
                case Wrapper_Type_Close_WaitGuestPin:
                    title = ResourcesHelper.Resources("AuthTipPinTitle/Text");
                    break;
                case Wrapper_Type_Account_Inaccessible:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_finish:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_Close_timeout:
                case Wrapper_Type_Close_authfailed:
                    title = ResourcesHelper.Resources("AuthRiskTitle/Text");
                    break;
                case Wrapper_Type_Close_insufficient:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                case Wrapper_Type_LocalAIsearch:
                    title = ResourcesHelper.Resources($"{type}title/Text");
                    break;
                default:
                    break;
            }
            return title;
        }

        /// <summary>
        /// Builds the body text. Where the device name is used, it is wrapped in double quotes and
        /// placed between a prefix and a suffix resource; for Opendialog that gives the ComeOn
        /// text, then "name", then the type's content text. The access-wait, host-check and guest
        /// types ignore devicename, and Account_Inaccessible puts it last. Any other type gives an
        /// empty string.
        /// </summary>
        private string EnumContentByMiTrustDialogType(MiTrustDialogTypeWrapper type, string devicename)
        {
            string content = string.Empty;
            switch (type)
            {
                case Wrapper_Type_Opendialog:
                    content = ResourcesHelper.Resources("ComeOn/Text") + "\"" + devicename + "\"" + ResourcesHelper.Resources($"{type}content/Text");
                    break;
                case Wrapper_Type_Close_AccesswaitAuth:
                case Wrapper_Type_Close_finish:
                    content = ResourcesHelper.Resources("PleaseOpen/Text") + "\"" + devicename + "\"" + ResourcesHelper.Resources($"{type}content/Text");
                    break;
                case Wrapper_Type_Close_WaitAccesssAuth:
                    content = ResourcesHelper.Resources($"{type}content/Text");
                    break;
                case Wrapper_Type_Close_WaitHostCheck:
                    content = ResourcesHelper.Resources($"{type}content/Text");
                    break;
                case Wrapper_Type_Close_WaitGuestCheck:
                case Wrapper_Type_Close_WaitGuestPin:
                    content = ResourcesHelper.Resources("AuthTipPinContent/Text");
                    break;
                case Wrapper_Type_Account_Inaccessible:
                    content = ResourcesHelper.Resources($"{type}content/Text") + "\"" + devicename + "\"";
                    break;
                case Wrapper_Type_Close_timeout:
                case Wrapper_Type_Close_authfailed:
                    content = ResourcesHelper.Resources($"{type}content/Text") + "\"" + devicename + "\"" + ResourcesHelper.Resources("AuthRiskContent/Text");
                    break;
                case Wrapper_Type_Close_insufficient:
                    content = ResourcesHelper.Resources($"{type}content/Text") + "\"" + devicename + "\"" + ResourcesHelper.Resources("VerifyFailedContentAfter/Text");
                    break;
                case Wrapper_Type_LocalAIsearch:
                    content = ResourcesHelper.Resources("AISearchContent/Text") + "\"" + devicename + "\"" + ResourcesHelper.Resources($"{type}content/Text");
                    break;
                default:
                    break;
            }
            return content;
        }

        #region logger

        /// <summary>
        /// Each logger puts the ControlCenter log tag and '--&gt;' in front of the message and
        /// passes it to the shared logger at its own level.
        /// </summary>
        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
        }

        private void LogInfo(string message)
        {
            LogHelper.LoggerInstance.Info(LogConsts.ControlCenter + "-->" + message);
        }

        private void LogError(string message)
        {
            LogHelper.LoggerInstance.Error(LogConsts.ControlCenter + "-->" + message);
        }

        private void LogWaring(string message)
        {
            LogHelper.LoggerInstance.Warn(LogConsts.ControlCenter + "-->" + message);
        }
        #endregion
    }
}
