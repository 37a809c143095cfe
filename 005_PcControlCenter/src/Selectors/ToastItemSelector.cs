/*
 * Maps a toast model to its XAML template by NotifyType, covering nine toast kinds whose templates
 * are set as properties in XAML. Items that are not IToastModel, null items, containers that are
 * not FrameworkElements and unlisted notify types all produce null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.ViewModels;

namespace PcControlCenter.Selectors
{
    public class ToastItemSelector : DataTemplateSelector
    {
        public DataTemplate CommonNotifyToast { get; set; }
        public DataTemplate TeleSynergyToast { get; set; }
        public DataTemplate LongContentToast { get; set; }
        public DataTemplate EarphoneToast { get; set; }
        public DataTemplate EarphonePopToast { get; set; }
        public DataTemplate InstallToast { get; set; }
        public DataTemplate FirstCloseToast { get; set; }
        public DataTemplate FullContentToast { get; set; }
        public DataTemplate DriveDetectionToast { get; set; }
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // NotifyType picks the template, not the concrete class, so two toast classes
            // reporting the same type share a template.
            if (container as FrameworkElement != null && item != null && item is IToastModel)
            {
                switch ((item as IToastModel).NotifyType)
                {
                    case NotifyToastType.CommonNotifyType:
                        return CommonNotifyToast;
                    case NotifyToastType.TeleSynergyType:
                        return TeleSynergyToast;
                    case NotifyToastType.LongContentType:
                        return LongContentToast;
                    case NotifyToastType.EarphoneType:
                        return EarphoneToast;
                    case NotifyToastType.EarphonePopType:
                        return EarphonePopToast;
                    // The handoff install type maps to InstallToast, the one template property not
                    // named after its enum value.
                    case NotifyToastType.HandoffInstallType:
                        return InstallToast;
                    case NotifyToastType.FirstCloseType:
                        return FirstCloseToast;
                    case NotifyToastType.FullContentType:
                        return FullContentToast;
                    case NotifyToastType.DriveDetectionType:
                        return DriveDetectionToast;
                }
            }
            return null;
        }
    }
}
