/*
 * Keeps the account state shown in the UI in step with login callbacks from the business layer.
 * Init hands this instance to the business wrapper singleton, which then calls the
 * MiAccountUICLRWrapper methods. Login success and logout queue their updates onto the UI
 * dispatcher, setting IsLogin and changing the shared AccountModel in place. The other callbacks
 * only log or forward events to the tracking singleton.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Models;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    class MiAccountService : IMiAccountService, MiAccountUICLRWrapper, IBaseUIService
    {
        public bool IsLogin { get; private set; }

        /// <summary>
        /// Created only in the constructor, so callbacks change its properties in place rather than
        /// replacing the object.
        /// </summary>
        public AccountModel AccoutInfo { get; private set; }

        public MiAccountService()
        {
            AccoutInfo = new AccountModel();
        }

        #region IBaseUIService
        void IBaseUIService.Init()
        {
            // Until this runs, the business singleton holds no reference to this object, so no
            // callbacks reach it.
            MiAccountBusinessCLRWrapper.GetInstance().SetMiAccountUICLRWrapperPtr(this);
        }
        #endregion

        #region MiAccountUICLRWrapper
        void MiAccountUICLRWrapper.OnLoginFailed()
        {
            // Only resets the tracking flag; account state and IsLogin stay unchanged.
            Singleton<OneTrackControlCenter>.Instance.LoginClicked = false;
            PcManagerSharedLib.LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}", "OnLoginFailed");
        }

        void MiAccountUICLRWrapper.OnLoginSuccess(string miaccount_id, string name, string avatar_path)
        {
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, miaccount_id: {miaccount_id}, name: {name}, avatar_path: {avatar_path}", "OnLoginSuccess");
            // The callback can arrive on any thread, so state changes are queued onto the UI
            // dispatcher.
            UIDispathHelper.TryEnqueue(() =>
            {
                // A null or empty id leaves IsLogin false, yet the name and avatar below are still
                // written.
                IsLogin = !String.IsNullOrEmpty(miaccount_id);
                if (null == AccoutInfo) return;
                try
                {
                    AccoutInfo.Name = name;
                    AccoutInfo.Id = miaccount_id;
                    // With no avatar path, the packaged default image is used.
                    if (String.IsNullOrEmpty(avatar_path)) avatar_path = "ms-appx:///PcControlCenter/Assets/Images/default_avatar.png";
                    // A relative path such as "a.png" makes Uri throw. The catch then logs a
                    // warning, with Name and Id already set but the avatar, padding and OnLogin
                    // call skipped.
                    BitmapImage source = new BitmapImage(new Uri(avatar_path, UriKind.Absolute));
                    AccoutInfo.AvatarSource = source;
                    AccoutInfo.ImagePadding = new Thickness(-12);
                    Singleton<OneTrackControlCenter>.Instance.OnLogin();
                }
                catch (Exception e)
                {
                    PcManagerSharedLib.LogHelper.Warn(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, exception: {e.Message}", "OnLoginSuccess");
                }
            });
        }

        void MiAccountUICLRWrapper.OnLogout()
        {
            PcManagerSharedLib.LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}", "OnLogout");

            UIDispathHelper.TryEnqueue(() =>
            {
                IsLogin = false;
                if (null == AccoutInfo) return;
                // Shows the localized not-logged-in text in place of a user name.
                AccoutInfo.Name = ResourcesHelper.Resources("NotLoginText");
                AccoutInfo.Id = String.Empty;
                var source = new SvgImageSource(new System.Uri("ms-appx:///PcControlCenter/Assets/Images/avatar.svg"));
                AccoutInfo.AvatarSource = source;
                // The SVG placeholder gets a smaller negative padding than the bitmap avatar's
                // -12.
                AccoutInfo.ImagePadding = new Thickness(-4.5);
            });
        }

        void MiAccountUICLRWrapper.OnMiAccountToBeConfirmed(string miaccount_id, string name, string avatar_path)
        {
            // Only logs; no account state changes.
            PcManagerSharedLib.LogHelper.Debug(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, miaccount_id: {miaccount_id}, name: {name}, avatar_path: {avatar_path}", "OnMiAccountToBeConfirmed");
        }

        void MiAccountUICLRWrapper.OnShowDisconnectWarning()
        {
            PcManagerSharedLib.LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}", "OnShowDisconnectWarning");
        }

        void MiAccountUICLRWrapper.OnLoginExpose()
        {
            PcManagerSharedLib.LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}", "OnLoginExpose");
            Singleton<OneTrackControlCenter>.Instance.OnLoginExpose();
        }
        #endregion
    }
}
