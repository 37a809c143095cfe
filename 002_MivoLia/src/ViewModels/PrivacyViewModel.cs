/*
 * Backs the privacy consent and withdrawal dialogs with one shared view model whose bound
 * properties drive button text, enablement, loading spinner and error panels. Relay commands
 * handle agree, reject, cancel and withdraw; agreeing or rejecting stores the choice through
 * PrivacyService, and reply payloads are posted to the web view as JSON. Withdrawal runs in two
 * phases: WithdrawAgreement starts a ten-second countdown on a worker thread before the button
 * unlocks, and Withdraw then checks the network, disables the runtime, stores the refusal and
 * exits the app. Worker threads update bound properties only through UIDispathHelper.TryEnqueue,
 * and WithdrawCancel shares a token and a flag with the background work to stop it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using System;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using MivoLia.Services;
using MivoLia.WebView;
using MivoLia.WebView.Setting;
using Microsoft.UI.Xaml.Controls;
using PcManagerSharedLib;
using Windows.Networking.Connectivity;
using Windows.Storage;
using PcControlCenter.Helper;
using SolleRa;
using Microsoft.UI.Dispatching;
using System.Threading;

namespace MivoLia.ViewModels
{
    public  partial class PrivacyViewModel : ObservableObject
    {
        private UIType _uIType = UIType.kFirstSetup;
        /// <summary>
        /// Cleared when a withdrawal countdown starts and set by WithdrawCancel; WithdrawFunction
        /// reads it after storing the refusal, to decide whether to roll back instead of exiting.
        /// </summary>
        private bool _isCheckWithdrawCancleButton = false;
        private PrivacyState _privacyState;
        private string _content;
        private string _cancelContent;
        private string _withDrawButtonText;
        private bool _withDrawButtonAnble;
        private string _privacyAgreementContentText;
        private string _privacyRejectContentText;
        /// <summary>
        /// Replaced on each WithdrawAgreement call so every countdown has a fresh token;
        /// WithdrawCancel cancels whichever source is current.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private Visibility _networkErrorCanvasVisibility = Visibility.Collapsed;
        private Visibility _withDrawFailCanvasVisibility = Visibility.Collapsed;
        /// <summary>
        /// Left at the enum default, which in WinUI is Visible, so the button label shows until a
        /// withdrawal begins.
        /// </summary>
        private Visibility _withdrawButtonTextBlockVisibility;
        private Visibility _withdrawButtonLoadingPlayer = Visibility.Collapsed;

        /// <summary>
        /// Lazy defers creation until first access and, in its default mode, builds exactly one
        /// instance even if threads race.
        /// </summary>
        private static Lazy<PrivacyViewModel> _instance = new Lazy<PrivacyViewModel>(() => new PrivacyViewModel());

        public PrivacyViewModel()
        {
        }

        public static PrivacyViewModel GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Every property setter goes through SetProperty, which stores the value and raises
        /// PropertyChanged only when it differs from the old one.
        /// </summary>
        public PrivacyState PrivacyState
        {
            get => _privacyState;
            set => SetProperty(ref _privacyState, value);
        }

        public string Content
        {
            get { return _content; }
            set => SetProperty(ref _content, value);
        }

        public string CancelContent
        {
            get { return _cancelContent; }
            set => SetProperty(ref _cancelContent, value);
        }

        public string WithDrawButtonText
        {
            get { return _withDrawButtonText; }
            set => SetProperty(ref _withDrawButtonText, value);
        }

        public bool WithDrawButtonAnble
        {
            get { return _withDrawButtonAnble; }
            set => SetProperty(ref _withDrawButtonAnble, value);
        }

        public string PrivacyAgreementContentText
        {
            get { return _privacyAgreementContentText; }
            set => SetProperty(ref _privacyAgreementContentText, value);
        }

        public string PrivacyRejectContentText
        {
            get { return _privacyRejectContentText; }
            set => SetProperty(ref _privacyRejectContentText, value);
        }

        public Visibility NetworkErrorCanvasVisibility
        {
            get { return _networkErrorCanvasVisibility; }
            set => SetProperty(ref _networkErrorCanvasVisibility, value);
        }

        public Visibility WithDrawFailCanvasVisibility
        {
            get { return _withDrawFailCanvasVisibility; }
            set => SetProperty(ref _withDrawFailCanvasVisibility, value);
        }

        public Visibility WithDrawButtonTextBlockVisibility
        {
            get { return _withdrawButtonTextBlockVisibility; }
            set => SetProperty(ref _withdrawButtonTextBlockVisibility, value);
        }

        public Visibility WithDrawButtonLoadingPlayer
        {
            get { return _withdrawButtonLoadingPlayer; }
            set => SetProperty(ref _withdrawButtonLoadingPlayer, value);
        }

        public bool GetIsCheckWithdrawCancleButtonStatus()
        {
            return _isCheckWithdrawCancleButton;
        }

        /// <summary>
        /// 弹出页面-隐私声明-拒绝
        /// </summary>
        [RelayCommand]
        private void AgreementReject()
        {
            // The dialog is closed and the app exits whether or not the refusal was stored; the
            // result only selects the log line.
            if(PrivacyService.GetInstance().SetPrivacy(false))
            {
                LogHelper.Debug(LogConsts.AppTag, "[Privacy] AgreementReject is Success");
            }else
            {
                LogHelper.Error(LogConsts.AppTag, "[Privacy] AgreementReject is Failed");
            }
            GlobalHelper.PrivacyContentDialog.Hide();
            App.Current.ExitApp();
        }

        /// <summary>
        /// 弹出页面-撤销隐私声明
        /// </summary>
        [RelayCommand]
        private void WithdrawAgreement()
        {
            // Disables the withdraw button and shows its text label rather than the spinner while
            // the countdown runs.
            WithDrawButtonAnble = false;
            WithDrawButtonTextBlockVisibility = Visibility.Visible;
            WithDrawButtonLoadingPlayer = Visibility.Collapsed;
            PrivacyState = PrivacyState.kPrivacyWithdrawAgree;

            _isCheckWithdrawCancleButton = false;
            _cancellationTokenSource = new CancellationTokenSource();
            
            // Runs on the thread pool because the loop blocks with Thread.Sleep, and the dialog
            // must stay responsive.
            Task.Run(() =>
            {
                // Trace: the labels show 10, 9, … 1, one per second; after the tenth sleep
                // time_out reaches 0, the loop ends, and the button unlocks about ten seconds
                // after the start.
                int time_out = 10;
                do
                {
                    // Cancellation is checked only at the top of each tick, so a cancel can take
                    // up to a second to take effect, and an early return leaves the last countdown
                    // text on the button.
                    if(_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        return;
                    }

                    // Formatted to a string before enqueuing, so the UI lambda shows this tick's
                    // number even though time_out is decremented before the lambda runs.
                    string time_string = time_out.ToString();
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        var temp = ResourcesHelper.MainResources("WithDrawButtonCountdownContent");
                        WithDrawButtonText = string.Format(temp, time_string);
                    });
                    time_out--;
                    Thread.Sleep(1000);
                } while (time_out != 0);

                // After the countdown, restores the normal label and enables the button on the UI
                // thread, letting the user confirm with Withdraw.
                UIDispathHelper.TryEnqueue(() =>
                {
                    WithDrawButtonText = ResourcesHelper.MainResources("WithDrawButtonContent");
                    WithDrawButtonAnble = true;
                    PrivacyState = PrivacyState.kPrivacyWithdrawAgree;
                });
            });
        }

        [RelayCommand]
        private void Withdraw()
        {
            // Swaps the label for the loading spinner and disables the button before the
            // background withdrawal starts.
            WithDrawButtonTextBlockVisibility = Visibility.Collapsed;
            WithDrawButtonLoadingPlayer = Visibility.Visible;
            WithDrawButtonAnble = false;

            // Not awaited: the command returns at once while WithdrawFunction finishes on a worker
            // thread and reports failures back through the dispatcher.
            WithdrawFunction();
        }

        [RelayCommand]
        private void UnableUpdateCancel()
        {
            // Tells the web page the popup closed with the kOther result before hiding the dialog.
            PostToWeb(PopupPrivacyResult.kOther);
            GlobalHelper.PrivacyContentDialog.Hide();
        }

        [RelayCommand]
        private void AgreementAgree()
        {
            // The web page hears of the agreement only when it was stored; the dialog closes
            // either way.
            var result = PrivacyService.GetInstance().SetPrivacy(true);
            if(result)
            {
                PostAgreeDateToWeb("register_privacy_agree", result, JsSetPrivacy.RegisterPrivacyAgreeId);
                LogHelper.Debug(LogConsts.AppTag, "[Privacy] AgreementAgree is Success");
            }else
            {
                LogHelper.Error(LogConsts.AppTag, "[Privacy] AgreementAgree is Failed");
            }

            GlobalHelper.PrivacyContentDialog.Hide();
            // Clears the global shown flag so the dialog can be raised again later.
            GlobalHelper.IsShowPrivacyContentDialog = false;
        }

        [RelayCommand]
        private void WithdrawAgreementCancel()
        {
            LogHelper.Debug(LogConsts.AppTag, "[Privacy] WithdrawAgreementCancel is Success");
            GlobalHelper.PrivacyContentDialog.Hide();
            GlobalHelper.IsShowPrivacyContentDialog = false;
            NetworkErrorCanvasVisibility = Visibility.Collapsed;
            WithDrawFailCanvasVisibility = Visibility.Collapsed;
        }

        [RelayCommand]
        private void WithdrawCancel()
        {
            LogHelper.Debug(LogConsts.AppTag, "[Privacy] WithdrawCancel is Success");
            // Stops a running countdown, and the flag below makes an in-flight WithdrawFunction
            // restore consent instead of exiting.
            _cancellationTokenSource.Cancel();
            _isCheckWithdrawCancleButton = true;
            GlobalHelper.PrivacyContentDialog.Hide();
            GlobalHelper.IsShowPrivacyContentDialog = false;
            NetworkErrorCanvasVisibility = Visibility.Collapsed;
            WithDrawFailCanvasVisibility = Visibility.Collapsed;
        }

        [RelayCommand]
        private void UnableUpdateToAgree()
        {
        }

        private void PostToWeb(PopupPrivacyResult res)
        {
            // Payload shape: Code 0, empty Message, Data holding "result" as the enum's integer
            // value, sent as a reply to the stored popup query id.
            JsonObject Data = new JsonObject();
            Data["result"] = (int)res;
            string response_string = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext
            {
                Code = 0,
                Data = Data,
                Message = string.Empty
            });

            WebViewService.PostResponse("popup_privacy", response_string, JsSetPrivacy.PopupPrivacyId);
        }

        /// <summary>
        /// Sends Data {"agree": 1} when res is true and {"agree": 0} otherwise, answering the web
        /// request named by method and query_id.
        /// </summary>
        public void PostAgreeDateToWeb(string method, bool res, long query_id)
        {
            JsonObject Data = new JsonObject();
            if(res)
            {
                LogHelper.Debug(LogConsts.AppTag, "SetPageManage, method:" + method + ", btn_switch: ButtonStatus.Open");
                Data["agree"] = 1;
            } else
            {
                LogHelper.Debug(LogConsts.AppTag, "SetPageManage, method:" + method + ", btn_switch: ButtonStatus.Close");
                Data["agree"] = 0;
            }

            string response_string = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext
            {
                Code = 0,
                Data = Data,
                Message = string.Empty
            });

            WebViewService.PostResponse(method, response_string, query_id);
        }

        /// <summary>
        /// async void, so the caller cannot await it; the bound text changes whenever the file read
        /// completes.
        /// </summary>
        public async void SetPrivacyAgreementContent()
        {
            PrivacyAgreementContentText = await GetPrivacyAgreementContent();
        }

        private async Task<string> GetPrivacyAgreementContent()
        {
            // Reads a text file shipped under the app's base directory; a missing or unreadable
            // file yields an empty string rather than an exception.
            string path = AppContext.BaseDirectory + "Assets\\privacy_content\\privacy.txt";
            try
            {
                StorageFile storageFile = await StorageFile.GetFileFromPathAsync(path);
                if (storageFile != null)
                {
                    return await FileIO.ReadTextAsync(storageFile);
                }
            }catch(Exception ex)
            {
                _ = ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same pattern as SetPrivacyAgreementContent, filling the withdrawal notice from its own
        /// file.
        /// </summary>
        public async void SetPrivacyWithdrawContent()
        {
            PrivacyRejectContentText = await GetPrivacyWithdrawContent();
        }

        private async Task<string> GetPrivacyWithdrawContent()
        {
            // A failed read returns an empty string, so the bound text stays empty instead of
            // throwing.
            string path = AppContext.BaseDirectory + "Assets\\privacy_content\\cancel_privacy.txt";
            try
            {
                StorageFile storageFile = await StorageFile.GetFileFromPathAsync(path);
                if (storageFile != null)
                {
                    return await FileIO.ReadTextAsync(storageFile);
                }
            }catch(Exception ex)
            {
                _ = ex.Message;
            }

            return string.Empty;
        }

        private async Task<bool> WithdrawFunction()
        {
            // The steps run in a fixed order: network check, runtime disable, stored refusal,
            // cancel check and exit; the first failure stops the chain and returns false.
            return await Task.Run(() =>
            {
                bool result = false;

                // CheckNetWork has already shown the network error panel and reset the button, so
                // this branch only logs.
                if(!CheckNetWork())
                {
                    LogHelper.Debug(LogConsts.AppTag, "[Privacy] Withdraw is Failed because NetWork is error.");
                    return false;
                }

                LogHelper.Debug(LogConsts.AppTag, "[Privacy] Withdraw HandleMiContDisableRuntime");
                // Disabling the runtime is attempted before the privacy state changes, so if it
                // fails, consent stays stored as granted.
                result = MiSmartShareWrapper.GetInstance().HandleMiContDisableRuntime();
                if (!result)
                {
                    WithdrawFailedFunction();
                    LogHelper.Error(LogConsts.AppTag, "[Privacy] Withdraw is Failed because HandleMiContDisableRuntime is false.");
                    return result;
                }
                LogHelper.Debug(LogConsts.AppTag, "[Privacy] Withdraw HandleMiContDisableRuntime is Success");

                result = PrivacyService.GetInstance().SetPrivacy(false);
                if(result)
                {
                    LogHelper.Debug(LogConsts.AppTag, "[Privacy] Withdraw is Success");
                }else
                {
                    WithdrawFailedFunction();
                    LogHelper.Error(LogConsts.AppTag, "[Privacy] Withdraw is Failed because SetPrivacy is false");
                    return result;
                }

                // A cancel that arrives after the refusal was stored is undone by storing consent
                // again, and the app keeps running.
                if (_isCheckWithdrawCancleButton)
                {
                    LogHelper.Error(LogConsts.AppTag, "[Privacy] Withdraw is Failed because The cancel button was clicked during the withdrawal process");
                    PrivacyService.GetInstance().SetPrivacy(true);
                    return false;
                }
                // On success the app exits, so the returned value matters only on the failure
                // paths.
                App.Current.ExitApp();
                return result;
            });
        }

        /// <summary>
        /// Called from the worker thread, so every UI change is marshalled to the dispatcher; it
        /// shows the failure panel and the label, hides the spinner, and leaves the button
        /// disabled.
        /// </summary>
        private void WithdrawFailedFunction()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Error(LogConsts.AppTag, "[Privacy] WithdrawFailedFunction when Withdraw is Failed ");
                WithDrawFailCanvasVisibility = Visibility.Visible;
                WithDrawButtonLoadingPlayer = Visibility.Collapsed;
                WithDrawButtonTextBlockVisibility = Visibility.Visible;
                WithDrawButtonAnble = false;
            });
        }

        /// <summary>
        /// Only NetworkConnectivityLevel.InternetAccess counts as online; no profile, local-only or
        /// constrained access all fail the check.
        /// </summary>
        private bool CheckNetWork()
        {
            var conenction_profile = NetworkInformation.GetInternetConnectionProfile();
            if (conenction_profile != null && conenction_profile.GetNetworkConnectivityLevel() == NetworkConnectivityLevel.InternetAccess)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    NetworkErrorCanvasVisibility = Visibility.Collapsed;
                });

                return true;
            }

            // When offline, shows the network error panel and puts back the button label, keeping
            // the button disabled; this is queued to the UI thread because the method runs on a
            // worker.
            UIDispathHelper.TryEnqueue(() =>
            {
                NetworkErrorCanvasVisibility = Visibility.Visible;
                WithDrawButtonTextBlockVisibility = Visibility.Visible;
                WithDrawButtonLoadingPlayer = Visibility.Collapsed;
                WithDrawButtonAnble = false;
            });

            return false;
        }
    }
}
