/*
 * Controls the visibility of task-list progress and button parts from a TaskStatus. A null value
 * or a value that does not parse is collapsed. No parameter, "TaskFail", and group tags each pick
 * a different rule.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaTaskListProcessVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Statuses are sorted into the tags "other", "CancelBtn" and "Done". Any unlisted status,
        /// such as Canceled or ConnectDeviceBusy, gets null.
        /// </summary>
        private string TaskStatusToString(TaskStatus state)
        {
            string vis;
            switch (state)
            {
                case TaskStatus.Normal:
                case TaskStatus.Prepare:
                case TaskStatus.Connecting:
                case TaskStatus.Connected:
                case TaskStatus.Other:
                    vis = "other";
                    break;
                case TaskStatus.Waiting:
                case TaskStatus.FileSending:
                case TaskStatus.FileReceiving:
                    vis = "CancelBtn";
                    break;
                case TaskStatus.Failed:
                case TaskStatus.Done:
                    vis = "Done";
                    break;
                default:
                    vis = null;
                    break;
            }

            return vis;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {

            if (value is null || !Enum.TryParse(value.ToString(), out TaskStatus curType))
            {
                return Visibility.Collapsed;
            }

            string param = parameter as string;
            
            if(string.IsNullOrEmpty(param))
            {
                // Without a parameter the element shows only for Connected, FileSending and
                // FileReceiving.
                bool btnCancel = (curType == TaskStatus.Connected || curType == TaskStatus.FileSending || curType == TaskStatus.FileReceiving);
                return btnCancel ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                if(param == "TaskFail")
                {
                    // "TaskFail" also covers ConnectDeviceBusy, which has no group tag.
                    bool btnFail = curType == TaskStatus.Failed || curType == TaskStatus.ConnectDeviceBusy;
                    return btnFail ? Visibility.Visible : Visibility.Collapsed;
                }

                // For example, the parameter "CancelBtn" with Waiting is Visible. A status whose
                // tag is null never matches a non-empty parameter.
                return param == TaskStatusToString(curType) ? Visibility.Visible : Visibility.Collapsed;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
