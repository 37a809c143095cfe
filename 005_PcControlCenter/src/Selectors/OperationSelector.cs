/*
 * Selects the operation template from the device model's runtime class rather than its type enum.
 * TV, pad, earphone and phone models map to their own templates, and anything else goes to the
 * base selector.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Selectors
{
    public class OperationSelector : DataTemplateSelector
    {
        public DataTemplate TVTemplate { get; set; }
        public DataTemplate PadTemplate { get; set; }
        public DataTemplate EarphoneTemplate { get; set; }
        public DataTemplate PhoneTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The checks run in order, so a class deriving from more than one of these models gets
            // the first match.
            if (item is DeviceTVModel)
            {
                return TVTemplate;
            }
            else if (item is DevicePadModel)
            {
                return PadTemplate;
            }
            else if (item is DeviceEarphoneModel)
            {
                return EarphoneTemplate;
            }
            else if (item is DevicePhoneModel)
            {
                return PhoneTemplate;
            }
            return base.SelectTemplateCore(item, container);
        }

    }
}
