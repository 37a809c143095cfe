/*
 * Turns a device synergy state into a localized description string. The state is parsed from the
 * value's text, mapped to a resource key, and the key is resolved through ResourcesHelper at the
 * end; two states instead build their text from two resources and return at once. States with no
 * case, combined flag values and unparsable input give an empty string.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Converters
{
    //index顶部展示功能转文字
    public class SynergyStateToDes : IValueConverter
    {
        /// <summary>
        /// converter from status to des strings
        /// </summary>
        /// <param name="value">original value to convert</param>
        /// <param name="targetType">The type of the target property</param>
        /// <param name="parameter">original parameter</param>
        /// <param name="language">converting culture.Windows uses language tags in the BCP-47 format,such as "en-US" or "fr-FR"</param>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var resstr = string.Empty;
            if (Enum.TryParse(value.ToString(), out DeviceSynergyState state))
            {
                // Cases match exact values only, so a state holding two flags, such as PhoneCamera
                // together with PhoneCall, hits no case and yields an empty string.
                switch (state)
                {
                    case DeviceSynergyState.PhoneCamera:
                    case DeviceSynergyState.PhoneScreen:
                        // The key is the enum name plus Des, for example PhoneCameraDes, resolved
                        // by the lookup after the switch.
                        resstr = state + "Des";
                        break;
                    case DeviceSynergyState.PadCastClone:
                        resstr = "CloneCastToPad_Opened";
                        break;
                    case DeviceSynergyState.PadCastExtend:
                        resstr = "ExtendCastToPad_Opened";
                        break;
                    case DeviceSynergyState.TVCastClone:
                        resstr = "CloneCastToTV_Opened";
                        break;
                    case DeviceSynergyState.TVCastExtend:
                        resstr = "ExtendCastToTV_Opened";
                        break;
                    case DeviceSynergyState.PadShare:
                        resstr = "KMShareToPad_Opened";
                        break;
                    case DeviceSynergyState.MirrorFromPhone:
                        resstr = "MirrorFromPhone_Opened";
                        break;
                    case DeviceSynergyState.PhoneCast:
                    case DeviceSynergyState.PadScreenClone:
                        // Concatenates two looked-up texts, e.g. the PhoneCastDes resource
                        // followed by the DefaultAppName resource, and returns directly so the
                        // final lookup is skipped.
                        resstr = ResourcesHelper.Resources(state + "Des") + ResourcesHelper.Resources("DefaultAppName");
                        return resstr;
                }
            }
            if(!string.IsNullOrEmpty(resstr))
            {
                return ResourcesHelper.Resources(resstr);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
