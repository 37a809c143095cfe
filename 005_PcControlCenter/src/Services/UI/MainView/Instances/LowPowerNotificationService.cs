/*
 * Shows toasts about a connected device's low battery and its power saving mode, driven by
 * LowPowerNotificationBusinessCLRWrapper, which Init registers this object with. Each callback
 * runs on the UI dispatcher, closes the toast held in toast_model, then builds and stores a new
 * one, so only one of these toasts is tracked at a time. A channel disconnect only closes that
 * toast. The toast buttons call back into the same wrapper to switch power saving on or off, or to
 * call HandleDisconnectChannel.
 */
using SolleRa;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Models.ToastModels;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class LowPowerNotificationService : ILowPowerNotificationService, LowPowerNotificationUICLRWrapper
    {
        private IToastModel toast_model;
        private INotifyToastUIService notify_toast_ui_service;

        void IBaseUIService.Init()
        {
            notify_toast_ui_service = IocHelper.Services.GetService<INotifyToastUIService>();

            // The toast service is resolved before registering, so it is already set when the
            // wrapper can start calling back.
            LowPowerNotificationBusinessCLRWrapper.GetInstance().SetLowPowerNotificationUICLRWrapperPtr(this);
        }

        void LowPowerNotificationUICLRWrapper.OnLowPowerNotificationArrived(string device_name, int level, int time)
        {
            // Logging and all toast work run inside the dispatched lambda on the UI thread.
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()?.Name}, device_name: {device_name}, level: {level}, time: {time}", "OnLowPowerNotificationArrived");
                // Closes any earlier toast from this service before its reference is overwritten
                // below.
                notify_toast_ui_service.CloseToast(toast_model);

                Uri uri = new Uri("ms-appx:///PcControlCenter/Assets/Images/power_saving_mode.svg");

                // time is split as minutes: 135 gives 2 hours and 15 minutes, while 45 gives hour
                // 0, so only "45" plus the Minutes text is shown.
                int hour = time / 60;
                int minute = time % 60;

                var title = ResourcesHelper.Resources("PowerLow");
                // The resource strings are joined with no spaces added, with the device name
                // wrapped in curly quotes and the level as a bare number.
                var starttext = ResourcesHelper.Resources("Now") + "“" + device_name + "”" + ResourcesHelper.Resources("PowerLowerThan") + level.ToString() + ResourcesHelper.Resources("ActivatePowerSavingMode");
                var endtext = hour == 0
                    ? minute.ToString() + ResourcesHelper.Resources("Minutes")
                    : hour.ToString() + ResourcesHelper.Resources("Hours") + minute.ToString() + ResourcesHelper.Resources("Minutes");
                var text = starttext + endtext;
                var open = ResourcesHelper.Resources("OpenButton/Text");

                // The open button turns power saving on; close_action is passed alongside it in
                // SetToastButton and asks the wrapper to disconnect the channel.
                Action open_action = () =>
                {
                    LowPowerNotificationBusinessCLRWrapper.GetInstance().HandlePowerSavingMode(true);
                };

                Action close_action = () =>
                {
                    LowPowerNotificationBusinessCLRWrapper.GetInstance().HandleDisconnectChannel();
                };

                // A new model is generated for each notification rather than reusing the closed
                // one.
                toast_model = notify_toast_ui_service.GenerateToastModel(global::PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, text, uri, VerticalAlignment.Top);
                toast_model.SetToastButton(null, open, null, open_action, close_action, true, true);
                toast_model.SetToastTimeout(15, false);

                notify_toast_ui_service.ShowCommonToast(toast_model);
            });
        }

        void LowPowerNotificationUICLRWrapper.OnPowerSavingModeActivated(string device_name)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name + ", device_name: " + device_name, "OnPowerSavingModeActivated");
                notify_toast_ui_service.CloseToast(toast_model);

                Uri uri = new Uri("ms-appx:///PcControlCenter/Assets/Images/power_saving_mode.svg");
                var title = ResourcesHelper.Resources("PowerSavingModeActivated");
                var text = ResourcesHelper.Resources("Now") + "“" + device_name + "”" + ResourcesHelper.Resources("PowerSavingModeActivatedTips");
                var close = ResourcesHelper.Resources("ExitImmediately");

                // Here open_action turns power saving off, and it is paired with the
                // ExitImmediately label.
                Action open_action = () =>
                {
                    LowPowerNotificationBusinessCLRWrapper.GetInstance().HandlePowerSavingMode(false);
                };

                Action close_action = () =>
                {
                    LowPowerNotificationBusinessCLRWrapper.GetInstance().HandleDisconnectChannel();
                };

                toast_model = notify_toast_ui_service.GenerateToastModel(global::PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, text, uri, VerticalAlignment.Top);
                toast_model.SetToastButton(null, close, null, open_action, close_action, true, true);
                toast_model.SetToastTimeout(15, false);

                notify_toast_ui_service.ShowCommonToast(toast_model);
            });
        }

        void LowPowerNotificationUICLRWrapper.OnLyraChannelDisconnected()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name ?? "", "OnLyraChannelDisconnected");
                // Only the current toast is closed; toast_model still refers to it until the next
                // notification replaces it.
                notify_toast_ui_service.CloseToast(toast_model);
            });
        }
    }
}
