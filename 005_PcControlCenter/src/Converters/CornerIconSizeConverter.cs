/*
 * Picks a numeric size for a device's corner icon from its synergy stage. It returns 8 for
 * PadCastClone or PhoneCast, 4 for CameraSynthesis, and 10 for any other state or for any value
 * that is not a DeviceSynergyStage. Each result is written to the debug log before it is returned.
 * ConvertBack is not supported.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;

namespace PcControlCenter.Converters
{
    public class CornerIconSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is DeviceSynergyStage stage)
            {
                // These are equality tests on State, unlike the HasFlag tests in the other stage
                // converters. A State that holds PhoneCast together with another flag is not equal
                // to PhoneCast, so it falls through to 10.
                if (stage.State == DeviceSynergyState.PadCastClone || stage.State == DeviceSynergyState.PhoneCast)
                {
                    LogHelper.Debug(nameof(CornerIconSizeConverter), $"{stage}return 8");
                    return 8;
                }
                else if (stage.State == DeviceSynergyState.CameraSynthesis)
                {
                    LogHelper.Debug(nameof(CornerIconSizeConverter), $"{stage}return 4");
                    return 4;
                }
            }
            LogHelper.Debug(nameof(CornerIconSizeConverter), $"{value}return 10");
            return 10;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
