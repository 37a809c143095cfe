/*
 * Turns a task status into the localized result text shown in the task list.
 */
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaAllTaskListTextConverter : IValueConverter
    {
        /// <summary>
        /// Done yields the SendSuccess/Text resource; every other status that parses yields
        /// SendFailed/Text, and an unparsable value yields an empty string. Both methods are
        /// explicit interface implementations, reachable only through IValueConverter.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, string language)
        {
            string text = "";

            if (Enum.TryParse(value.ToString(), out EnumDefinition.TaskStatus deviceEnum))
            {
                if (deviceEnum == EnumDefinition.TaskStatus.Done)
                {
                    text = ResourcesHelper.Resources("SendSuccess/Text");
                }
                else
                {
                    text = ResourcesHelper.Resources("SendFailed/Text");
                }
            }

            return text;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
