/*
 * Decides whether a part of a device item is shown, using the item's DropDeviceStatus and a string
 * parameter. The parameter "CancelBtn" picks a fixed set of cancellable statuses. "Blue" and
 * "White" pick which of two status groups the element belongs to.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaDeviceItemVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// This group covers the ten listed finished, failed, cancelled, rejected and pending
        /// statuses. Any other status, such as Connected, returns false.
        /// </summary>
        private bool IsBlueBackground(DropDeviceStatus type)
        {
            if(type == DropDeviceStatus.SendSuccess ||
               type == DropDeviceStatus.ReceivedSuccess ||
               type == DropDeviceStatus.SendCanceled ||
               type == DropDeviceStatus.ReceiveCanceled ||
               type == DropDeviceStatus.SendFailed ||
               type == DropDeviceStatus.ReceivedFailed ||
               type == DropDeviceStatus.DeviceBussy ||
               type == DropDeviceStatus.Rejected ||
               type == DropDeviceStatus.Prepare ||
               type == DropDeviceStatus.Waiting)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// These are the statuses for which the cancel button shows: Prepare, Waiting and both
        /// cancelled states.
        /// </summary>
        private bool IsCancelBtn(DropDeviceStatus type)
        {
            if (type == DropDeviceStatus.Prepare ||
                type == DropDeviceStatus.Waiting ||
                type == DropDeviceStatus.ReceiveCanceled ||
                type == DropDeviceStatus.SendCanceled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string visParam = parameter as string;

            bool paramtypeFlag = false;
            bool isBlueBackgroud = false;
            if (Enum.TryParse(value.ToString(), out DropDeviceStatus typeEnum))
            {
                // "CancelBtn" is handled first and returns at once, so the Blue/White logic below
                // never applies to it.
                if(visParam == "CancelBtn")
                {
                    return IsCancelBtn(typeEnum) ? Visibility.Visible : Visibility.Collapsed;
                }

                isBlueBackgroud = IsBlueBackground(typeEnum);
           
                if (visParam == "Blue")
                {
                    paramtypeFlag = true;
                }
                else if(visParam == "White")
                {
                    paramtypeFlag = false;
                }
            }

            // The element is visible when the status group matches the parameter's flag. For
            // SendFailed with "Blue", true XOR true is false, so it is Visible. With "White", true
            // XOR false is true, so it is Collapsed. An unparsable value leaves both flags false,
            // which gives Visible.
            return (isBlueBackgroud ^ paramtypeFlag) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
