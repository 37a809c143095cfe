using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using ZalteVel.Helper;
using ZalteVel.Models.ToastModels;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;

namespace ZalteVel.ViewModels.NotifyToasts;

/// <summary>
/// The toasts on screen, newest first.
/// </summary>
public class NotifyToastViewModel : ObservableObject
{
    public ObservableCollection<IToastModel> ToastModels { get; } = new();

    public void ShowToast(IToastModel model)
    {
        ToastModels.Insert(0, model);
    }

    public bool CloseToast(IToastModel model)
    {
        if (!ToastModels.Remove(model))
        {
            return false;
        }
        // With the last toast gone, a size of 0 hides the toast window.
        if (ToastModels.Count == 0)
        {
            IocHelper.Services?.GetService<INotifyToastUIService>()?.RecalcToastPosition(0, 0);
        }
        return true;
    }

    /// <summary>
    /// Sets a model property by name, converting the value to the property's type; a missing
    /// property or a failed conversion is logged.
    /// </summary>
    public void SetPropertyValue(IToastModel model, string propertyName, object value)
    {
        try
        {
            var property = model.GetType().GetProperty(propertyName);
            property.SetValue(model, Convert.ChangeType(value, property.PropertyType));
        }
        catch (Exception e)
        {
            LogHelper.Error(GetType().Name, $"SetPropertyValue {propertyName} failed: {e.Message}");
        }
    }
}
