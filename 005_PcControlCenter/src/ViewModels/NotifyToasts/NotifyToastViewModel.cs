/*
 * Shows at most five toasts, newest first, and keeps any further toasts in an overflow list.
 * ShowToast puts the new toast at the front; when five are already shown, it moves the oldest one
 * to the front of the overflow list. CloseToast removes a toast and moves the first overflowed
 * toast back to the end of the shown list. When none are left, the toast UI service is asked to
 * reposition at (0, 0). SetPropertyValue sets one property of a toast by name through reflection.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PcControlCenter.ViewModels.NotifyToasts;

public class NotifyToastViewModel : ObservableObject
{
    private ObservableCollection<IToastModel> _toastModels;

    private ObservableCollection<IToastModel> _subToastModels;

    /// <summary>
    /// Called once for each toast, right after it has been put into the shown list.
    /// </summary>
    public Action<IToastModel> ToastLoadedAction;

    public ObservableCollection<IToastModel> ToastModels
    {
        get { return _toastModels; }
        private set { SetProperty(ref _toastModels, value); }
    }

    public NotifyToastViewModel()
    {
        _toastModels = new();
        _subToastModels = new();
    }

    public bool CloseToast(IToastModel model)
    {
        LogHelper.Debug("NotifyToastViewModel", "CloseToast");

        if (ToastModels.Contains(model))
        {
            ToastModels.Remove(model);

            if (_subToastModels.Count > 0)
            {
                // The overflow list works last-in-first-out: after toasts 1 to 6 are shown, the
                // visible list is [6,5,4,3,2] and the overflow is [1]; closing 3 gives
                // [6,5,4,2,1].
                ToastModels.Add(_subToastModels.First());
                _subToastModels.RemoveAt(0);
            }

            // Toast 全都被关闭后 移动到新位置
            if (ToastModels.Count == 0)
            {
                IocHelper.Services.GetService<INotifyToastUIService>()!.RecalcToastPosition(0, 0);
            }

            return true;
        }

        return false;
    }

    public void ShowToast(IToastModel model)
    {
        LogHelper.Debug("NotifyToastViewModel", "ShowToast");

        // Each call adds only one toast, so moving a single toast out keeps the count at five.
        if (ToastModels.Count >= 5)
        {
            _subToastModels.Insert(0, ToastModels.Last());
            ToastModels.RemoveAt(ToastModels.Count - 1);
        }

        ToastModels.Insert(0, model);
        ToastLoadedAction?.Invoke(model);
    }

    public void SetPropertyValue(IToastModel model, string propertyName, object value)
    {
        try
        {
            var modelType = model.GetType();
            // If the property does not exist or the value cannot be converted, the exception is
            // caught and logged, and the model is left unchanged.
            var convertedValue = Convert.ChangeType(value, modelType.GetProperty(propertyName).PropertyType);
            if (convertedValue != null)
            {
                modelType.GetProperty(propertyName).SetValue(model, convertedValue);
            }
        }
        catch (Exception e)
        {
            LogHelper.Error("notify-toast", $"SetPropertyValue error:{e.Message}");
        }
    }
}
