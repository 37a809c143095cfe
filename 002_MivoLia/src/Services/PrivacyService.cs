/*
 * Records acceptance or refusal of the app's privacy terms through PrivacyController and answers
 * authorization queries. It also shows the privacy dialog. Accepting the terms, except when the
 * view model reports the cancel-after-withdraw path, runs AgreePrivacyedToInit, which starts
 * SmartShare, the plugin pipe and the web view and turns event tracking on. Refusing turns
 * tracking off. The dialog is the shared instance kept in GlobalHelper, and a flag stops it from
 * being opened twice.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using PrivacyClrWrapper;
using System;
using Windows.UI;
using MivoLia.Pages;
using MivoLia.ViewModels;

namespace MivoLia.Services
{
    public class PrivacyService
    {
        private static readonly Lazy<PrivacyService> _instance = new Lazy<PrivacyService>(() => new PrivacyService());
        private PrivacyViewModel _privacyViewModel = PrivacyViewModel.GetInstance();
        /// <summary>
        /// Separate app id used only by IsAgreeMiservicePrivacy.
        /// </summary>
        static readonly int MiServiceAppId = 2;
        public static PrivacyService GetInstance()
        {
            return _instance.Value;
        }

        public PrivacyViewModel GetPrivacyViewModel()
        {
            return _privacyViewModel;
        }

        /// <summary>
        /// Returns the controller's result. On acceptance, the init step runs whether or not
        /// AcceptPrivacy reported success.
        /// </summary>
        public bool SetPrivacy(bool status)
        {
            bool success = false;
            if (status)
            {
                success = PrivacyController.GetInstance().AcceptPrivacy(GlobalHelper.MivoLiaAppId, GlobalHelper.PrivacyVersion);
                // When the view model reports that Cancel was clicked after a withdrawal,
                // acceptance is still recorded but the app is not initialized again.
                if (!_privacyViewModel.GetIsCheckWithdrawCancleButtonStatus())
                {
                    AgreePrivacyedToInit();
                }
                else
                {
                    LogHelper.Debug(LogConsts.AppTag, "[Privacy] SetPrivacy clicked CancleButton After Withdraw privacy ");
                }
            }
            else
            {
                success = PrivacyController.GetInstance().RefusePrivacy(GlobalHelper.MivoLiaAppId);
                // Refusal also stops event tracking right away.
                SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().SetEnableTrack(false);
            }
            return success;
        }

        public bool IsAgreePrivacy()
        {
            return PrivacyController.GetInstance().IsAuthorizated(GlobalHelper.MivoLiaAppId, GlobalHelper.PrivacyVersion);
        }

        public bool IsAgreeMiservicePrivacy()
        {
            return PrivacyController.GetInstance().IsAuthorizated(MiServiceAppId, "");
        }

        public bool NeedShowMiServiceAuthorization()
        {
            return PrivacyController.GetInstance().NeedShowMiServiceAuthorization();
        }

        /// <summary>
        /// Being async void, callers cannot await it or observe its exceptions. It returns early
        /// when the dialog is already flagged as showing or the startup window has no XamlRoot yet.
        /// </summary>
        public async void ShowPrivacyWindowsAsync()
        {
            XamlRoot xamlRoot = App.Current.StartupWindow.GetXamlRoot();
            if (GlobalHelper.IsShowPrivacyContentDialog || xamlRoot == null)
                return;
            // The flag is set before any await, so a second call made while this one is waiting
            // returns at the guard.
            GlobalHelper.IsShowPrivacyContentDialog = true;
            // PrivacyState is set from the stored authorization before the page and its content
            // are built.
            if (IsAgreePrivacy())
            {
                PrivacyViewModel.GetInstance().PrivacyState = PrivacyState.kPrivacyAgreed;
            }
            else
            {
                PrivacyViewModel.GetInstance().PrivacyState = PrivacyState.kPrivacyWithoutAgree;
            }
            PrivacyPage privacyPage = new PrivacyPage();
            PrivacyViewModel.GetInstance().SetPrivacyAgreementContent();
            PrivacyViewModel.GetInstance().SetPrivacyWithdrawContent();
            GlobalHelper.PrivacyContentDialog.XamlRoot = xamlRoot;
            GlobalHelper.PrivacyContentDialog.Style = Microsoft.UI.Xaml.Application.Current.Resources["MinHeightContentDialogStyle"] as Microsoft.UI.Xaml.Style; ;
            GlobalHelper.PrivacyContentDialog.Content = privacyPage;
            // Alpha 254 makes the background a near-opaque white.
            var background = new SolidColorBrush(Color.FromArgb(254, 255, 255, 255));
            GlobalHelper.PrivacyContentDialog.Background = background;

            _ = await GlobalHelper.PrivacyContentDialog.ShowAsync();
        }

        /// <summary>
        /// Runs SmartShare init, starts the plugin pipe and awaits the web view before choosing
        /// what to show.
        /// </summary>
        private async void AgreePrivacyedToInit()
        {
            //init smartshare
            PcControlCenter.PcControlCenter.InitSmartShare(GlobalHelper.InitSmartShareJoinedString);
            //init plugin sdk
            PluginService.GetInstance().InitPlugins();
            await App.Current.StartupWindow.InitWebViewAsync();
            // On the first open, the flag is cleared after showing the main panel, so later runs
            // show the clipboard guide instead.
            if (LocalSettingsHelper.FirstOpenControlCenterFlag)
            {
                GlobalHelper.FirstStart = true;
                LogHelper.Info(LogConsts.AppTag, "FirstOpenControlCenterFlag, ShowMainPanel");
                PcControlCenter.PcControlCenter.ShowMainPanel();
                LocalSettingsHelper.FirstOpenControlCenterFlag = false;
            }
            else
            {
                IocHelper.Services.GetService<IClipboardSyncService>().ShowPcClipboardGuid();
            }
            //开启隐私协议中数据上报功能
            OneTrackWrapper.GetInstance().SetEnableTrack(true);

            // The start_process event is recorded only after tracking has just been enabled.
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.0.0.0.29693");
            OneTrackWrapper.GetInstance().TrackEvent("start_process", properties);
        }

    }
}
