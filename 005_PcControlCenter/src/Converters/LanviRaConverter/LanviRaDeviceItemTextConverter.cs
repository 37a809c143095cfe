/*
 * Turns a device's transfer status into the localized line of text shown for that device. The
 * bound value is read through its string form, parsed as DropDeviceStatus, and mapped to a
 * resource key. The binding is one-way only.
 */
using System;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaDeviceItemTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {

            // This is the result for any status not listed below, such as Connected, and for a
            // value that does not parse. The caller gets an empty string, not null.
            string returnvalue = "";

            // Enum.TryParse also accepts numeric strings. A null value throws
            // NullReferenceException here, because ToString is called before any check.
            if(Enum.TryParse(value.ToString(), out DropDeviceStatus typeEnum))
            {
                switch (typeEnum)
                {
                    case DropDeviceStatus.Prepare:
                        returnvalue = ResourcesHelper.Resources("PrepareSendindFile/Text");
                        break;

                    case DropDeviceStatus.Waiting:
                        returnvalue = ResourcesHelper.Resources("WaitReceiving/Text");
                        break;

                    // Send and receive cancellations share the same text.
                    case DropDeviceStatus.SendCanceled:
                    case DropDeviceStatus.ReceiveCanceled:
                        returnvalue = ResourcesHelper.Resources("AleradyCancel/Text");
                        break;

                    case DropDeviceStatus.SendFailed:
                        returnvalue = ResourcesHelper.Resources("SendFailed/Text");
                        break;

                    case DropDeviceStatus.ReceivedFailed:
                        returnvalue = ResourcesHelper.Resources("ReceivedFailed/Text");
                        break;

                    case DropDeviceStatus.DeviceBussy:
                        returnvalue = ResourcesHelper.Resources("DeviceReject/Text");
                        break;

                    case DropDeviceStatus.Rejected:
                        returnvalue = ResourcesHelper.Resources("Reject/Text");
                        break;

                    case DropDeviceStatus.SendSuccess:
                        returnvalue = ResourcesHelper.Resources("SendSuccess/Text");
                        break;

                    case DropDeviceStatus.ReceivedSuccess:
                        returnvalue = ResourcesHelper.Resources("ReceivedSuccess/Text");
                        break;
                }
            }

            return returnvalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only source-to-target binding is supported.
            throw new NotImplementedException();
        }
    }
}
