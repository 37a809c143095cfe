/*
 * Builds the description text for a device's current synergy stage. The flags of the stage's State
 * are tested in a fixed priority order, and the first set flag picks a resource key that is
 * resolved through ResourcesHelper at the end. The two screen-casting states instead put the
 * running app's name, or a default app-name resource, in front of their own resource text and
 * return at once. Values that are not a DeviceSynergyStage, and states with none of the tested
 * flags, yield an empty string. ConvertBack is not supported.
 */
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters
{
    public class DeviceToStateDesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string des = string.Empty;
            if (value is DeviceSynergyStage stage)
            {
                DeviceSynergyState state = stage.State;
                LogHelper.Debug(nameof(DeviceToStateDesConverter), $"state:{state}");
                // Order matters when several flags are set, because only the first matching branch
                // runs. For example, a stage with both PhoneCamera and PhoneCall is described as
                // camera use.
                if (state.HasFlag(DeviceSynergyState.PhoneCamera))
                {
                    des = "PhoneCameraDes";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCall))
                {
                    des = "PhoneCallDes";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneScreen))
                {
                    des = "MirrorFromPhone_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.PhoneCast))
                {
                    // Here the key is resolved at once and the text is returned early, so the
                    // shared lookup at the end never receives the built text. For example, an app
                    // named Notes gives "Notes" followed by the PhoneCastDes text.
                    des = ResourcesHelper.Resources("PhoneCastDes");
                    // stage.OnScreenApp must not be null here. Only a null or empty Name falls
                    // back to the DefaultAppName resource.
                    if (!string.IsNullOrEmpty(stage.OnScreenApp.Name))
                    {
                        des = stage.OnScreenApp.Name + des;
                    }
                    else
                    {
                        des = ResourcesHelper.Resources("DefaultAppName") + des;
                    }
                    return des;
                }
                else if (state.HasFlag(DeviceSynergyState.PadScreenClone))
                {
                    // Same shape as the PhoneCast branch, using the PadScreenCloneDes resource.
                    des = ResourcesHelper.Resources("PadScreenCloneDes");
                    if (!string.IsNullOrEmpty(stage.OnScreenApp.Name))
                    {
                        des = stage.OnScreenApp.Name + des;
                    }
                    else
                    {
                        des =ResourcesHelper.Resources("DefaultAppName") + des;
                    }
                    return des;
                }
                else if (state.HasFlag(DeviceSynergyState.PadShare))
                {
                    des = "KMShareToPad_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastClone))
                {
                    des = "CloneCastToTV_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.PadCastClone))
                {
                    des = "CloneCastToPad_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastExtend))
                {
                    des = "ExtendCastToTV_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.TVCastWindow))
                {
                    des = "WindowCastToTV_Opened";
                }
                else if (state.HasFlag(DeviceSynergyState.PadCastExtend))
                {
                    des = "ExtendCastToPad_Opened";
                }
            }
            // Keys set by the remaining branches are resolved only here. An unmatched state keeps
            // des empty and skips the lookup.
            if (!string.IsNullOrEmpty(des))
            {
                return ResourcesHelper.Resources(des);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
