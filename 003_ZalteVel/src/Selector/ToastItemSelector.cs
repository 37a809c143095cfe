/*
 * Chooses a toast's data template from its notify type. The three template properties are filled
 * in from outside, and SelectTemplate returns the one that matches the item's NotifyType. It
 * returns null when the container is not a FrameworkElement, when the item is not an IToastModel,
 * or when NotifyType matches none of the three cases.
 */
using System.Windows;
using System.Windows.Controls;
using ZalteVel.Helper;
using ZalteVel.Models.ToastModels;

namespace ZalteVel.Selector
{
    public class ToastItemSelector : DataTemplateSelector
    {
        public DataTemplate CommonNotifyToast { get; set; }
        public DataTemplate LongContentToast { get; set; }
        public DataTemplate FirstCloseToast { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (container is FrameworkElement element && item != null && item is IToastModel oc)
            {
                if (item is IToastModel toast)
                {
                    switch (toast.NotifyType)
                    {
                        case EnumDefinition.NotifyToastType.CommonNotifyType:
                            return CommonNotifyToast;
                        case EnumDefinition.NotifyToastType.LongContentType:
                            return LongContentToast;
                        case EnumDefinition.NotifyToastType.FirstCloseType:
                            return FirstCloseToast;
                    }
                }
            }
            return null;
        }
    }
}
