/*
 * Shows and manages notification toasts inside a single lazily created toast window, with a view
 * model holding the toasts on screen. Callers build or receive an IToastModel, and every change
 * that touches the view model or the window is queued through UIDispathHelper.TryEnqueue so it
 * runs on the UI dispatcher. Toasts built here get close actions that route back to CloseToast,
 * which removes the model from the view model and then disposes it. Init must run before any toast
 * is shown, because the show paths use _viewModel without a null check.
 */
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.NotifyToasts;
using PcControlCenter.Views.NotifyToasts;
using PcManagerSharedLib;
using System;
using System.Linq;

namespace PcControlCenter.Services.UI.MainView.Instances;

public class NotifyToastUIService : INotifyToastUIService, IBaseUIService
{
    private readonly int _toastMargin = 10;
    private NotifyToastWindow _toastWindow;
    private NotifyToastViewModel _viewModel;
    /// <summary>
    /// Creates the window on first read, on whichever thread reads it; the queued show steps create
    /// it first, so there it is already set.
    /// </summary>
    public NotifyToastWindow ToastWindow => _toastWindow ?? (_toastWindow = new NotifyToastWindow(typeof(NotifyToastPage)));

    public void Init()
    {
        _viewModel = new NotifyToastViewModel();
    }
    
    #region Interface

    /// <summary>
    /// Returns null until Init has run.
    /// </summary>
    NotifyToastViewModel INotifyToastUIService.GetNotifyToastViewModel()
    {
        return _viewModel;
    }

    IToastModel INotifyToastUIService.ShowCommonToast(string title, string content, Uri contentIconPath,
        string leftButtonContent, string rightButtonContent, Action leftAction, Action rightAction,
        string progressUnit, string progressContentPrefix, string checkboxContent)
    {
        LogDebug($"NotifyToastUIService.ShowCommonToast. " +
                  $"title:{title}," +
                  $"content:{content}," +
                  $"contentIconPath:{contentIconPath?.AbsolutePath}," +
                  $"leftButtonContent:{leftButtonContent}," +
                  $"rightButtonContent:{rightButtonContent}," +
                  $"progressUnit:{progressUnit}," +
                  $"progressContentPrefix:{progressContentPrefix}," +
                  $"checkboxContent:{checkboxContent}");

        // The close action captures this model, so each button and the close button always close
        // the toast they belong to.
        var model = new ToastModel();
        var closeExitBtnAction = new Action(() => { CloseToast(model); });

        // The caller's action runs before the toast closes, and a null action still closes the
        // toast.
        var btnLeftAction = new Action(() =>
        {
            leftAction?.Invoke();
            closeExitBtnAction();
        });

        var btnRightAction = new Action(() =>
        {
            rightAction?.Invoke();
            closeExitBtnAction();
        });
        
        model.NotifyType = EnumDefinition.NotifyToastType.CommonNotifyType;
        model.SetToastCloseAction(closeExitBtnAction);
        model.SetToastMain(title, content, contentIconPath);
        model.SetToastButton(leftButtonContent, rightButtonContent, btnLeftAction, btnRightAction, closeExitBtnAction);
        model.SetToastProgress(progressUnit, progressContentPrefix);
        model.SetToastCheckBox(checkboxContent);

        ShowCommonToast(model);

        return model;
    }

    /// <summary>
    /// Builds a typed model with only its close action wired and does not show it; the caller fills
    /// it in and passes it to ShowCommonToast.
    /// </summary>
    IToastModel INotifyToastUIService.GenerateToastModel(EnumDefinition.NotifyToastType type)
    {
        LogDebug($"NotifyToastUIService.GenerateToastModel. NotifyToastType:{type}");

        var model = new ToastModel();

        var closeExitBtnAction = new Action(() => { CloseToast(model); });

        model.NotifyType = type;
        model.SetToastCloseAction(closeExitBtnAction);

        return model;
    }
    
    public void ShowCommonToast(IToastModel model)
    {
        LogDebug("NotifyToastUIService.ShowCommonToast");

        UIDispathHelper.TryEnqueue(() =>
        {
            // Creating the window inside the queued step keeps its construction on the UI thread.
            if (_toastWindow == null)
                _toastWindow = new NotifyToastWindow(typeof(NotifyToastPage));

            // Prepares the window before the view model adds the toast, so the new toast lands in
            // a window that is ready to show.
            ToastWindow.PreShowToastWindow();
            _viewModel.ShowToast(model);
        });
    }
    
    /// <summary>
    /// This model gets no close action from this service, unlike the common and earphone toasts.
    /// </summary>
    IToastModel INotifyToastUIService.ShowTelephoneToast(string phoneNumber, string deviceName, bool is_answered)
    {
        LogDebug($"NotifyToastUIService.ShowTelephoneToast. phoneNumber:{phoneNumber},deviceName:{deviceName},is_answered:{is_answered}");

        var model = new TeleSynergyModel(phoneNumber, deviceName, is_answered);
        ShowCommonToast(model);
        return model;
    }

    public void CloseToast(IToastModel model)
    {
        LogDebug("NotifyToastUIService.CloseToast");

        UIDispathHelper.TryEnqueue(() =>
        {
            _viewModel?.CloseToast(model);
            // Disposal comes after the view model drops the model, so the view no longer holds it
            // once it is disposed.
            model?.Dispose();
        });
    }

    void INotifyToastUIService.UpdatePropertyValue(IToastModel model, string propertyName, object value)
    {
        UIDispathHelper.TryEnqueue(() => { _viewModel?.SetPropertyValue(model, propertyName, value); });
    }

    void INotifyToastUIService.UpdateProgressValue(IToastModel model, double curValue, double totalValue,
        string processUnit)
    {
        UIDispathHelper.TryEnqueue(() =>
        {
            model.ProgressCurValue = Math.Round(curValue, 2);
            model.ProgressTotalValue = Math.Round(totalValue, 2);
            // The bar is a percentage built from the unrounded inputs, for example 30 of 120 gives
            // 25; a total of 0 gives 0 instead of dividing by zero.
            model.ProgressBarValue = totalValue == 0 ? 0 : (curValue * 100) / totalValue;

            // A null unit keeps the unit already on the model.
            if (processUnit != null)
                model.ProgressUnit = processUnit;
        });
    }

    void INotifyToastUIService.UpdateProgressValue(IToastModel model, double progressBarValue)
    {
        UIDispathHelper.TryEnqueue(() => { model.ProgressBarValue = progressBarValue; });
    }

    /// <summary>
    /// Reads the view model's collection directly on the calling thread, so toasts still waiting in
    /// the dispatcher queue do not count yet.
    /// </summary>
    bool INotifyToastUIService.IsToastVisible(IToastModel model,
        Func<IToastModel, bool> predicate)
    {
        if (_viewModel == null)
            return false;

        // When a predicate is given it decides alone and the model argument is ignored.
        if (predicate != null) return _viewModel.ToastModels.Any(predicate);
        return _viewModel.ToastModels.Contains(model);
    }

    void INotifyToastUIService.RecalcToastPosition(int pageWidth, int pageHeight)
    {
        LogDebug($"NotifyToastUIService.RecalcToastPosition. pageWidth:{pageWidth},pageHeight:{pageHeight}");

        // Reading ToastWindow here creates the window if none exists yet.
        ToastWindow?.ResetWindowPosition(pageWidth, pageHeight);
    }

    void INotifyToastUIService.ReplaceToast(IToastModel newModel, IToastModel oldModel)
    {
        LogDebug("-->INotifyToastUIService ReplaceToast");

        // Only ToastModel instances have their timer stopped; other model types go straight to
        // closing.
        if (oldModel is ToastModel toastModel)
            toastModel.StopTimer();

        // The close step is queued before the show step below, so the old toast is removed before
        // the new one is added.
        CloseToast(oldModel);

        UIDispathHelper.TryEnqueue(() =>
        {
            if (_toastWindow == null)
                _toastWindow = new NotifyToastWindow(typeof(NotifyToastPage));

            ToastWindow.PreShowToastWindow();
            _viewModel.ShowToast(newModel);
        });
    }

    IToastModel INotifyToastUIService.ShowEarphoneToast(string earphoneName, Action connectAction)
    {
        LogDebug("-->INotifyToastUIService ShowEarphoneToast");

        var model = new EarphoneModel(earphoneName, connectAction);
        var closeExitBtnAction = new Action(() => { CloseToast(model); });
        model.SetToastCloseAction(closeExitBtnAction);

        ShowCommonToast(model);
        return model;
    }

    public void ShowEarphonePopToast(IToastModel model)
    {
        LogDebug("-->INotifyToastUIService ShowEarphonePopToast");

        // The loaded handler is set on the UI thread before the show is queued, so it is in place
        // when this toast loads.
        UIDispathHelper.TryEnqueue(() =>
        {
            // Assigning replaces any earlier loaded handler, and this one stays on the view model
            // for later toasts until another method assigns a new one.
            _viewModel.ToastLoadedAction = toastModel =>
            {
                if (toastModel is EarphonePopModel popModel)
                    popModel.SetToastTimeout(5, () =>
                    {
                        if (popModel.CurrentDevice != null)
                        {
                            LogDebug($"EarphonePopToast Timeout，idhash:{popModel.CurrentDevice.IdHash},name:{popModel.CurrentDevice.Name},connecState:{popModel.CurrentDevice.ConnectState},PointerEntered:{popModel.PointerEntered}");
                            
                            // While the pointer is over the toast it is only marked as timed out
                            // instead of closing, so the toast does not vanish under the user.
                            if (popModel.PointerEntered == true)
                            {
                                popModel.IsTimeout = true;
                            }
                            else
                            {
                                popModel.CloseBtnAction?.Invoke();
                            }    
                        }
                    });
            };
            // ShowCommonToast queues again, so the actual show runs in a later dispatcher pass.
            ShowCommonToast(model);
        });
        //耳机连接弹窗页面展示
        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper propertyWrapper = new();
        propertyWrapper.AddProperty("tip", "1262.13.0.1.29755");
        propertyWrapper.AddProperty("model_type", "电脑");
        propertyWrapper.AddProperty("peer_device_type", "耳机");
        propertyWrapper.AddProperty("peer_device_model", "");
        // Sends an "expose" event with the fixed properties above.
        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("expose", propertyWrapper);

    }

    void INotifyToastUIService.UpdateEarphoneStatus(IToastModel earphoneModel, EnumDefinition.EarphoneStatus status, string deviceName)
    {
        LogDebug($"-->INotifyToastUIService UpdateEarphoneStatus:{status},device:{deviceName}");

        UIDispathHelper.TryEnqueue(() =>
        {
            // Models that are not EarphoneModel are ignored without error.
            if (earphoneModel is not EarphoneModel model)
                return;
            // The device name is set before the status, so whatever reacts to the status change
            // already sees the matching name.
            model.SwitchTargetDeviceName = deviceName;
            model.EarphoneStatus = status;
        });
    }
    
    IToastModel INotifyToastUIService.ShowTVCastPopToast(string title, string content, Uri contentIconPath,
        string leftButtonContent, string rightButtonContent, Action leftAction, Action rightAction,
        string progressUnit, string progressContentPrefix, string checkboxContent)
    {
        LogDebug($"NotifyToastUIService.ShowTVCastPopToast. " +
                 $"title:{title}," +
                 $"content:{content}," +
                 $"contentIconPath:{contentIconPath?.AbsolutePath}," +
                 $"leftButtonContent:{leftButtonContent}," +
                 $"rightButtonContent:{rightButtonContent}," +
                 $"progressUnit:{progressUnit}," +
                 $"progressContentPrefix:{progressContentPrefix}," +
                 $"checkboxContent:{checkboxContent}");

        var model = new ToastModel();
        var closeExitBtnAction = new Action(() => { CloseToast(model); });

        var btnLeftAction = new Action(() =>
        {
            leftAction?.Invoke();
            closeExitBtnAction();
        });

        var btnRightAction = new Action(() =>
        {
            rightAction?.Invoke();
            closeExitBtnAction();
        });
        
        model.NotifyType = EnumDefinition.NotifyToastType.CommonNotifyType;
        model.SetToastCloseAction(closeExitBtnAction);
        model.SetToastMain(title, content, contentIconPath);
        model.SetToastButton(leftButtonContent, rightButtonContent, btnLeftAction, btnRightAction, closeExitBtnAction);
        model.SetToastProgress(progressUnit, progressContentPrefix);
        model.SetToastCheckBox(checkboxContent);

        // The timeout handler is queued before ShowCommonToast queues the show, so it is set when
        // the toast loads and then stays on the view model for later toasts until replaced.
        UIDispathHelper.TryEnqueue(() =>
        {
            _viewModel.ToastLoadedAction = toastModel =>
            {
                toastModel.SetToastTimeout(5, false);
            };
        });
        ShowCommonToast(model);

        return model;
    }
    #endregion

    /// <summary>
    /// Prefixes each message with the service name so these entries can be picked out of the shared
    /// debug log.
    /// </summary>
    private void LogDebug(string message)
    {
        LogHelper.LoggerInstance.Debug($"NotifyToastUIService-->{message}");
    }
}
