/*
 * Chooses the corner icon URI for a device's synergy stage. The flags of State are tested in
 * priority order, and the first set flag selects an SVG in the packaged CornerIcons folder.
 * None.svg is the default for unmatched states and for values that are not a DeviceSynergyStage.
 * The camera and call icons add the converter parameter to the file name, and the two
 * screen-casting states use the running app's own icon when one is given. ConvertBack is not
 * supported.
 */
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters
{
    public class DeviceToSynergyStateIcon : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // ms-appx URIs address files packaged with the app.
            string pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/None.svg";
            if (value is DeviceSynergyStage stage)
            {
                DeviceSynergyState state = stage.State;
                LogHelper.Debug(nameof(DeviceToSynergyStateIcon), $"state:{state}");
                // The order here differs from the description converter: PhoneScreen is tested
                // before PhoneCall. A stage with both flags therefore gets the screen icon, while
                // its description text names the call.
                if (state.HasFlag(DeviceSynergyState.PhoneCamera))
                {
                    // The parameter text becomes part of the file name: parameter "2" gives
                    // Camera2.svg, and a null parameter gives Camera.svg.
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/Camera{parameter}.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneScreen))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneScreen.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCall))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneCall{parameter}.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCast))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneCast.svg";
                    // OnScreenApp must not be null here. A non-empty app Icon replaces the
                    // packaged PhoneCast.svg and is returned as given.
                    if (!string.IsNullOrEmpty(stage.OnScreenApp.Icon))
                    {
                        pic = stage.OnScreenApp.Icon;
                    }
                }
                else if (state.HasFlag(DeviceSynergyState.PadScreenClone))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneCast.svg";
                    if (!string.IsNullOrEmpty(stage.OnScreenApp.Icon))
                    {
                        pic = stage.OnScreenApp.Icon;
                    }
                }
                else if (state.HasFlag(DeviceSynergyState.PadShare))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PadShare.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastClone) || state.HasFlag(DeviceSynergyState.PadCastClone))
                {
                    // Clone casting to a TV or to a pad shares one icon, and extend casting does
                    // the same below, while the description converter gives each its own text.
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CastClone.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastExtend) || state.HasFlag(DeviceSynergyState.PadCastExtend))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CastExtend.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastWindow))
                {
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CastWindow.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.CameraSynthesis))
                {
                    // CameraSynthesis is tested last, so any other matched flag takes precedence
                    // over it.
                    pic = $"ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CameraSynthesis.svg";
                }
            }
            return pic;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
