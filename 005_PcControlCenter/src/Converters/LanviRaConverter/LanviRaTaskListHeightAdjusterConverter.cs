/*
 * Serves task-list items bound to a TaskStatus. Without a parameter it returns a height; with a
 * parameter it returns a Visibility. Statuses are grouped into "other" and "Done" by
 * TaskStatusToString, and that group decides both results.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaTaskListHeightAdjusterConverter : IValueConverter
    {
        /// <summary>
        /// Any status not listed, such as FileSending, maps to null and so falls into the
        /// non-"Done" branches.
        /// </summary>
        private string TaskStatusToString(TaskStatus state)
        {
            string vis = null;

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
                case TaskStatus.Failed:
                case TaskStatus.Done:
                case TaskStatus.Canceled:
                case TaskStatus.Rejected:
                    vis = "Done";
                    break;
            }

            return vis;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            double doTask = 33;
            double failContentTask = 19;
            string param = parameter as string;
            if (Enum.TryParse(value.ToString(), out TaskStatus curVis))
            {
                if (string.IsNullOrEmpty(param))
                {
                    // In the "Done" group only Failed keeps the 33 height, and the rest drop to
                    // 19. For example, Done gives 19, Failed gives 33, and Connected gives 33.
                    if (TaskStatusToString(curVis) == "Done")
                    {
                        return curVis == TaskStatus.Failed ? doTask : failContentTask;
                    }
                    else
                    {
                        return doTask;
                    }
                }
                else
                {
                    // With any non-empty parameter, the "Done" group is collapsed and every other
                    // status is shown.
                    if(TaskStatusToString(curVis) == "Done")
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                    

                }


            }

            // When the value does not parse, a non-empty parameter gives the number 33 and an
            // empty one gives Visible.
            if (!string.IsNullOrEmpty(param))
            {
                return doTask;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
