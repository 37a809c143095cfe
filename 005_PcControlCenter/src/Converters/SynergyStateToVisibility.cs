/*
 * Shows a top-level element when a device synergy state has any bit set, optionally limited to the
 * phone and screen-clone bits.
 */
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.ViewModels;
using System;
using Microsoft.UI.Xaml;

namespace PcControlCenter.Converters
{
    public class SynergyStateToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility visibility = Visibility.Collapsed;
            // Only a boxed DeviceSynergyState passes; strings or other types stay Collapsed, and
            // NetCollab is hidden only when it is the sole value.
            if (value is DeviceSynergyState state)
            {
                //NetCollab状态不展示Toplevel
                if(state == DeviceSynergyState.NetCollab)
                {
                    return visibility;
                }
                //判断top_level这些字段是否有值（参数指定）
                if (parameter != null)
                {
                    // Any non-null parameter keeps just these five flags, so PadShare alone
                    // becomes 0 and Collapsed, while without a parameter it is Visible.
                    state &= (DeviceSynergyState.PhoneCamera | DeviceSynergyState.PhoneScreen | DeviceSynergyState.PhoneCall | DeviceSynergyState.PhoneCast | DeviceSynergyState.PadScreenClone);
                }
                visibility = (state) == 0 ? Visibility.Collapsed : Visibility.Visible;
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
