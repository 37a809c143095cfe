/*
 * Picks the corner icon URI for a synergy state item in the top-level view. The value's text is
 * parsed into DeviceSynergyState, then flags are tested in a fixed priority order and the first
 * hit chooses the icon. No hit, or an unparsable value, gives the None icon.
 */
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Model.DeviceModels;
using System;

namespace PcControlCenter.Converters
{
    //toplevel协同状态项转图标
    public class SynergyStateToIcon : IValueConverter
    {
        /// <summary>
        /// converter from status to icon strings
        /// </summary>
        /// <param name="value">original value to convert</param>
        /// <param name="targetType">The type of the target property</param>
        /// <param name="parameter">original parameter</param>
        /// <param name="language">converting culture.Windows uses language tags in the BCP-47 format,such as "en-US" or "fr-FR"</param>
        public object Convert(object value, Type targetType, object parameter, string language)
        {

            // Default for unparsable values and for states with none of the tested flags set.
            string iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/None.svg";
            if (Enum.TryParse(value.ToString(), out DeviceSynergyState state))
            {
                // Earlier tests win when several flags are set: PhoneCamera plus TVCastExtend, for
                // example, shows Camera.svg.
                if (state.HasFlag(DeviceSynergyState.PhoneCamera))//相机投屏
                {
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/Camera.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneScreen))//手机投屏
                {
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneScreen.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCall))//通话
                {
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneCall.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCast) || state.HasFlag(DeviceSynergyState.PadScreenClone))
                {
                    // PadScreenClone shares the PhoneCast icon here, so it never reaches the clone
                    // icon test below.
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PhoneCast.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.PadShare))
                {
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/PadShare.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastClone) || state.HasFlag(DeviceSynergyState.PadCastClone))
                {
                    // TV and pad cast clone share one icon and are checked before the extend
                    // flags, so a state holding both TVCastClone and TVCastExtend shows
                    // CastClone.svg.
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CastClone.svg";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastExtend) || state.HasFlag(DeviceSynergyState.PadCastExtend))
                {
                    iconpath = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CastExtend.svg";
                }
                
            }
            return iconpath;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
