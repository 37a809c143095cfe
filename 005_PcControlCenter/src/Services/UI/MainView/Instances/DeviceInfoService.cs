/*
 * Receives device info and audio-share callbacks and applies them either to device models held by
 * IDeviceService or to a toast. After resolving the device service, Init registers this object
 * with both DeviceInfoBusinessCLRWrapper and AudioShareBusinessCLRWrapper. Battery and NFC updates
 * look up the model by id on the UI thread and set its properties. The audio-share toast is kept
 * in a field, so a new message replaces the one on screen and a close call removes it.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;

using SolleRa;

using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

using System;

namespace PcControlCenter.Services.UI.MainView.Instances;
internal class DeviceInfoService : IDeviceInfoService
{
    private IDeviceService _deviceService;
    /// <summary>
    /// The audio-share toast now shown, or null. At most one exists, because OnShowAudioMsg closes
    /// the old one before it makes a new one.
    /// </summary>
    private global::PcControlCenter.Models.ToastModels.IToastModel audio_share_popup;

    public void Init()
    {
        _deviceService = IocHelper.Services.GetService<IDeviceService>();
        SolleRa.DeviceInfoBusinessCLRWrapper.GetInstance().SetDeviceInfoUICLRWrapperPtr(this);
        SolleRa.AudioShareBusinessCLRWrapper.GetInstance().SetAudioShareUICLRWrapperPtr(this);

    }

    public void OnGetDeviceInfoResult(DeviceInfoWrapper info)
    {

    }
    /// <summary>
    /// Each explicit wrapper member forwards to the public method of the same name, so calls
    /// through either route reach one body.
    /// </summary>
    void DeviceInfoUICLRWrapper.OnDisplayDeviceModelImage(string miui_image_path)
    {
        OnDisplayDeviceModelImage(miui_image_path);
    }

    public void OnDisplayDeviceModelImage(string miui_image_path)
    {

    }

    void DeviceInfoUICLRWrapper.OnGetPhoneBatteryLevelResult(byte battery_level, byte power_status, string idhash)
    {
        OnGetPhoneBatteryLevelResult(battery_level, power_status, idhash);
    }

    public void OnGetPhoneBatteryLevelResult(byte battery_level, byte power_status, string idhash)
    {
        LogHelper.Debug(GetType().Name, $"-->OnGetPhoneBatteryLevelResult, battery_level:{battery_level}, power_status: {power_status}, idhash: {idhash}", "OnGetPhoneBatteryLevelResult");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            _deviceService.GetDevice(idhash, out DeviceModel model);
            // An id with no model is ignored.
            if (model != null)
            {
                model.BatteryPercent = battery_level;
                // Charging takes priority over the level: any nonzero power_status sets Charging.
                // Otherwise 20 or below gives LowPower and anything above gives CommonPower. For
                // example, level 15 with status 0 sets BatteryPercent 15 and LowPower, while level
                // 21 gives CommonPower.
                if (power_status != 0)
                {
                    model.CurDeviceBatteryState = DeviceBatteryState.Charging;
                    return;
                }
                else if (battery_level <= 20)
                {
                    model.CurDeviceBatteryState = DeviceBatteryState.LowPower;
                    return;
                }
                else if (battery_level > 20)
                {
                    model.CurDeviceBatteryState = DeviceBatteryState.CommonPower;
                    return;
                }

            }
        }));
    }

    public void OnCurrentDeviceInfo(DeviceInfoWrapper info)
    {

    }

    public void OnPhoneLockStateChange(bool locked)
    {
    }

    public void OnGetPhoneInfoResult(string phone_name)
    {
    }

    public void OnUpdateActiveApp(ActiveAppInfoWrapper info)
    {

    }

    public void OnShowNFCUsage(string device_id, bool show)
    {
        LogHelper.Debug(GetType().Name, $"-->OnShowNFCUsage, device_id: {device_id}, show: {show}", "OnShowNFCUsage");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            _deviceService.GetDevice(device_id, out DeviceModel model);
            // Only phone models carry the NFC icon flag; pads, cars and unknown ids are ignored.
            if (model is DevicePhoneModel phoneModel)
            {
                phoneModel.ShowNfcIcon = show;
            }
        }));
    }

    public void OnUpdateBatteryLevel() { }

    public void OnShowAudioMsg(string name)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Error(GetType().Name, $"-->OnShowAudioMsg, name:{name}", "OnShowAudioMsg");
            string title = ResourcesHelper.Resources("AudioShareTitle");
            string content = ResourcesHelper.Resources("AudioShareContent") + name;
            var iconUri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");
            var toastservice = IocHelper.Services.GetService<INotifyToastUIService>();

            // Any earlier audio-share toast is closed first, so a second message replaces it; the
            // new toast gets a timeout of 3.
            if (audio_share_popup != null)
            {
                toastservice.CloseToast(audio_share_popup);
                audio_share_popup = null;
            }
            audio_share_popup = toastservice.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
            audio_share_popup.SetToastMain(title, content, iconUri, Microsoft.UI.Xaml.VerticalAlignment.Bottom);
            audio_share_popup.SetToastTimeout(3);
            toastservice.ShowCommonToast(audio_share_popup);

            // Records an "expose" event with a fixed tip property each time the toast is shown.
            SolleRa.event_track_wrapper.TrackEventPropertiesWrapper properties = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.13.0.1.29759");
            SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("expose", properties);
        }));
    }
    public void OnCloseAudioMsg()
    {
        LogHelper.Error(GetType().Name, $"-->OnCloseAudioMsg", "OnCloseAudioMsg");
        // The null check runs on the calling thread; the close and the reset to null run later on
        // the dispatcher.
        if (audio_share_popup != null)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(audio_share_popup);
                audio_share_popup = null;
            }));
        }
    }
}
