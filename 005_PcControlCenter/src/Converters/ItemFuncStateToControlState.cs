/*
 * Maps a function item's FuncItemState to a toggle button's checked flag and back, for a two-way
 * XAML binding.
 */
using Microsoft.UI.Xaml.Data;
using PcControlCenter.ViewModels;
using System;

namespace PcControlCenter.Converters
{
    //功能项状态转toggleButton
    public class ItemFuncStateToControlState : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            bool isChecked= false;
            // Opened and Opening read as checked; Normal, Error, Disable, any other value and text
            // that does not parse as FuncItemState all read as unchecked.
            if (Enum.TryParse(value.ToString(), out FuncItemState state))
            {
                switch (state)
                {
                    case FuncItemState.Normal:
                    case FuncItemState.Error:
                        isChecked= false;
                        break;
                    case FuncItemState.Disable:
                        return false;
                    case FuncItemState.Opened:
                    case FuncItemState.Opening:
                        isChecked = true;
                        break;
                }
            }
            return isChecked;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Checking the toggle yields Opening rather than Opened, so Opened round-trips as
            // Opening; false, null or a non-bool value yields Normal.
            if ((value as bool?) == true)
            {
                return FuncItemState.Opening;
            }
            else
            {
                return FuncItemState.Normal;
            }
        }
    }
}
