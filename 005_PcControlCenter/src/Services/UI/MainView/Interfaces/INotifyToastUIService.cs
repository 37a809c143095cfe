/*
 * Contract for the toast layer: callers get an IToastModel back from a Show or Generate call and
 * keep it, since every later update, replace, visibility check or close is addressed by that
 * model.
 */
using System;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.ViewModels.NotifyToasts;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Notification toasts: builds, shows, updates and closes them in the toast window.
/// </summary>
public interface INotifyToastUIService : IBaseUIService
{
    NotifyToastViewModel GetNotifyToastViewModel();

    /// <summary>
    /// Every button, action and progress argument is optional; empty strings and null actions are
    /// the defaults, so a call with only title and content is valid.
    /// </summary>
    IToastModel ShowCommonToast(string title, string content, Uri contentIconPath = null, string leftButtonContent = "",
        string rightButtonContent = "", Action leftAction = null, Action rightAction = null, string progressUnit = "",
        string progressContentPrefix = "", string checkboxContent = "");

    /// <summary>
    /// Returns a model of the given kind, CommonNotifyType by default, for the ShowCommonToast
    /// overload that takes one.
    /// </summary>
    IToastModel GenerateToastModel(EnumDefinition.NotifyToastType type = EnumDefinition.NotifyToastType.CommonNotifyType);
    void ShowCommonToast(IToastModel model);
    IToastModel ShowTelephoneToast(string phoneNumber, string deviceName, bool is_answered);
    void CloseToast(IToastModel model);
    void UpdatePropertyValue(IToastModel model, string propertyName, object value);
    /// <summary>
    /// Two overloads: one takes current and total amounts with an optional unit, the other sets the
    /// bar value directly.
    /// </summary>
    void UpdateProgressValue(IToastModel model, double curValue, double totalValue, string processUnit = null);
    void UpdateProgressValue(IToastModel model, double progressBarValue);

    /// <summary>
    /// Whether the model is shown; when a predicate is given, whether any shown toast matches it.
    /// </summary>
    bool IsToastVisible(IToastModel model, Func<IToastModel, bool> predicate = null);
    void RecalcToastPosition(int pageWidth, int pageHeight);
    void ReplaceToast(IToastModel newModel, IToastModel oldModel);
    IToastModel ShowEarphoneToast(string earphoneName, Action connectAction);
    void ShowEarphonePopToast(IToastModel model);
    void UpdateEarphoneStatus(IToastModel earphoneModel, EnumDefinition.EarphoneStatus status, string deviceName);
    IToastModel ShowTVCastPopToast(string title, string content, Uri contentIconPath = null, string leftButtonContent = "",
        string rightButtonContent = "", Action leftAction = null, Action rightAction = null, string progressUnit = "",
        string progressContentPrefix = "", string checkboxContent = "");
}
