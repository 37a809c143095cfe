/*
 * Shows file-distribution toasts and P2P conflict toasts requested by DistFileBusinessCLRWrapper,
 * and reports back to it how each file toast ended. Init must run before any callback: it resolves
 * the toast service and registers this object with the wrapper. All toast work runs on the
 * dispatcher. The static flags and curid are shared by every instance; they stop the same toast
 * from being shown twice while one is open, and each toast's close handlers clear the flag again.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;

namespace PcControlCenter.Services.UI.MainView.Instances;

class DistFileService : IDistFileService
{
    INotifyToastUIService _uiServce;

    /// <summary>
    /// True while a file toast with id curid is open. A toast's handlers clear it only if curid
    /// still matches their own id, so an older toast closing does not clear the flag of a newer
    /// one.
    /// </summary>
    static bool distfileWindowShow = false;
    /// <summary>
    /// True while a conflict toast is open. Conflict toasts carry no id, so every further request
    /// is dropped until the open one closes.
    /// </summary>
    static bool distP2PConflictwindowShow = false;
    static int curid = 0;

    /// <summary>
    /// Last icon chosen by EnumImageByDistFileDeviceType; it is kept between calls and returned
    /// again for types that set no icon.
    /// </summary>
    Uri iconUri;
   
    public void Init()
    {
        _uiServce = IocHelper.Services.GetService<INotifyToastUIService>();
        DistFileBusinessCLRWrapper.GetInstance().SetDistFileUICLRWrapperPtr(this);
    }

    void DistFileUICLRWrapper.OnShowToast(int id, string title, string content, CDeviceTypeWrapper2 type, string dev_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            this.LogDebug("-->onTrack:OnExposeDistFileWindowPage");
            // A request with the same id as the open toast is dropped; a different id shows a new
            // toast without closing the old one.
            if (distfileWindowShow && curid == id)
            {
                this.LogDebug("-->OnShowToast already show content type:" + content);
                return;
            }
            this.LogInfo("[distfile] OnShowToast begin");
            IToastModel newToastModel = _uiServce.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

            Uri iconUri = EnumImageByDistFileDeviceType(type);
            string buttonText = ResourcesHelper.Resources("GotitText");
            int timeOut = 5;
            // Id 1 gets the EnsureTxt button and a timeout of 30; every other id gets GotitText
            // and a timeout of 5.
            if (id == 1)
            {
                buttonText = ResourcesHelper.Resources("EnsureTxt");
                timeOut = 30;
            }
            /* 关闭事件*/
            Action httpbtnClickOuttime = () =>
            {
                // Each handler closes its own toast and reports that toast's id and dev_id with a
                // response code: 1 here, 2 from httpbtnClick and 3 from closeToast.
                if (curid == id) distfileWindowShow = false;
                this._uiServce.CloseToast(newToastModel);
                DistFileBusinessCLRWrapper.GetInstance().HandleToastResponse((ushort)id, (ushort)1, dev_id);
            };

            Action httpbtnClick = () =>
            {
                if (curid == id) distfileWindowShow = false;
                _uiServce.CloseToast(newToastModel);
                DistFileBusinessCLRWrapper.GetInstance().HandleToastResponse((ushort)id, (ushort)2, dev_id);
            };

            Action closeToast = () =>
            {
                if (curid == id) distfileWindowShow = false;
                _uiServce.CloseToast(newToastModel);
                DistFileBusinessCLRWrapper.GetInstance().HandleToastResponse((ushort)id, (ushort)3, dev_id);
            };

            newToastModel.SetToastMain(title, content, iconUri, Microsoft.UI.Xaml.VerticalAlignment.Bottom);
            // When the timeout expires closeToast runs, so a toast left alone answers with
            // response code 3.
            newToastModel.SetToastTimeout(timeOut, closeToast);
            newToastModel.SetToastButton(null, buttonText, null, httpbtnClickOuttime, httpbtnClick, true, true);

             _uiServce.ShowCommonToast(newToastModel);
            // curid is set after the toast is shown. The handlers answer with the id and device of
            // their own toast.
            curid = id;
            distfileWindowShow = true;
            this.LogInfo("[distfile] OnShowToast end;");

        }));
    }

    void DistFileUICLRWrapper.OnShowP2PConflictToast(string? device_name, BusinessType business_type)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            this.LogDebug("-->onTrack:OnShowP2PConflictToast");
            if (distP2PConflictwindowShow)
            {
                this.LogDebug("-->OnShowP2PConflictToast already show");
                return;
            }
            this.LogInfo("[distfile] OnShowP2PConflictToast begin");
            IToastModel newToastModel = _uiServce.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
            var iconUri = new Uri($"ms-appx:///PcControlCenter/Assets/Images/warning_blue.svg");
            int timeOut = 5;

            /* 关闭事件*/
            Action httpbtnClickOuttime = () =>
            {
                distP2PConflictwindowShow = false;
                this._uiServce.CloseToast(newToastModel);
            };
            Action closeToast = () =>
            {
                distP2PConflictwindowShow = false;
                _uiServce.CloseToast(newToastModel);
            };
            // The toast has no title. Its text depends on the business type, and a type not listed
            // gives an empty string.
            newToastModel.SetToastMain(null, EnumContentByConflictType(business_type, device_name), iconUri, Microsoft.UI.Xaml.VerticalAlignment.Bottom);
            newToastModel.SetToastTimeout(timeOut, closeToast);
            newToastModel.SetToastButton(null, null, null, null, httpbtnClickOuttime, true, true);

            _uiServce.ShowCommonToast(newToastModel);
            distP2PConflictwindowShow = true;
            this.LogInfo("[distfile] OnShowP2PConflictToast end;");
        }));
    }

    /// <summary>
    /// For pad and phone, returns the matching icon and stores it in the iconUri field. For
    /// EUnknown or any other type the field is left untouched, so the icon of the last pad or phone
    /// toast is returned, or null if there has been none.
    /// </summary>
    Uri EnumImageByDistFileDeviceType(CDeviceTypeWrapper2 type)
    {
        string iconStr = "ms-appx:///PcControlCenter/Assets/deviceIcons/phone.svg";
        switch (type)
        {
            case CDeviceTypeWrapper2.EPad:
                iconStr = "ms-appx:///PcControlCenter/Assets/deviceIcons/pad.svg";
                iconUri = new Uri(iconStr);
                break;
            case CDeviceTypeWrapper2.EPhone:
                iconStr = "ms-appx:///PcControlCenter/Assets/deviceIcons/phone.svg";
                iconUri = new Uri(iconStr);
                break;
            case CDeviceTypeWrapper2.EUnknown:
                break;
            default:
                break;
        }
        return iconUri;
    }

    /// <summary>
    /// Every listed type fills the same OnUsingP2pConflict/Text format, with the device name as
    /// argument 0 and the localized feature name as argument 1. A null device name is formatted as
    /// an empty string.
    /// </summary>
    string EnumContentByConflictType(BusinessType type, string devicename)
    {
        string _conflictcontent = string.Empty;
        switch (type)
        {
            case BusinessType.KBusinessOtherInterconnected:
                _conflictcontent =
                    string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("OtherInterconnectedTxt"));
                break;
            case BusinessType.KBusinessDistFile:
                _conflictcontent =
                  string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("LanviRa/Text"));
                break;
            case BusinessType.KBusinessShare:
                _conflictcontent =
                  string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("CrossCameraDeviceTxt"));
                break;

            case BusinessType.KBusinessHotspot:
                _conflictcontent =
                    string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("HotSpotShareTxt"));
                break;

            case BusinessType.KBusinessPcClipBoard:
                _conflictcontent =
                    string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("PcClipboardTitle"));
                break;

            case BusinessType.KBusinessQuickDraw:
                _conflictcontent =
                  string.Format(ResourcesHelper.Resources("OnUsingP2pConflict/Text"), devicename, ResourcesHelper.Resources("CrossDeviceQuickDrawTxt"));
                break;
            default:
                break;
        }
        return _conflictcontent;
    }


    /// <summary>
    /// Each log helper prefixes the message with LogConsts.ControlCenter and an arrow, then passes
    /// it to the shared logger at the named level.
    /// </summary>
    void LogDebug(string message)
    {
        LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
    }



    void LogInfo(string message)
    {
        LogHelper.LoggerInstance.Info(LogConsts.ControlCenter + "-->" + message);
    }



    void LogError(string message)
    {
        LogHelper.LoggerInstance.Error(LogConsts.ControlCenter + "-->" + message);
    }



    void LogWaring(string message)
    {
        LogHelper.LoggerInstance.Warn(LogConsts.ControlCenter + "-->" + message);
    }
}
