/*
 * Supplies the localized texts of confirmation dialogs. The bound LanviRaPopDialogType picks a
 * helper for each dialog kind, and the parameter picks which part of the dialog the text is for:
 * "Title", "Tip" or "Right" for the right button. Each helper returns an empty string for any
 * other parameter, including null. Dialog types not in the switch also give an empty string.
 */
using System;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaTaskPopPageTextConverter : IValueConverter
    {
        /// <summary>
        /// This holds the texts for cancelling a single send. The right button shows the OK
        /// caption.
        /// </summary>
        private string CancelTaskConverter(string param)
        {
            string convResult = "";
            if(param == "Title")
            {
                convResult = ResourcesHelper.Resources("CancelSending/Text");
            }
            else if(param == "Tip")
            {
                convResult = ResourcesHelper.Resources("TheOtherPartyWillNotReceiveTheFile/Text");
            }
            else if(param == "Right")
            {
                convResult = ResourcesHelper.Resources("OKButton/Text");
            }

            return convResult;
        }

        /// <summary>
        /// This holds the texts for cancelling all tasks. It is used for both CancelAllTask and
        /// CancelAllDevieAllTask, so both show identical texts.
        /// </summary>
        private string CannelAllTaskConverter(string param)
        {
            string convResult = "";
            if (param == "Title")
            {
                convResult = ResourcesHelper.Resources("CancelAllTasks/Text");
            }
            else if (param == "Tip")
            {
                convResult = ResourcesHelper.Resources("YouWillCancelAllTaskAboutTheDevice/Text");
            }
            else if (param == "Right")
            {
                convResult = ResourcesHelper.Resources("OKButton/Text");
            }
            return convResult;
        }

        /// <summary>
        /// This holds the texts for when a file cannot be sent. Its right button is the only one
        /// that shows ToSetting instead of the OK caption.
        /// </summary>
        private string MiracastSetConverter(string param)
        {
            string convResult = "";
            if (param == "Title")
            {
                convResult = ResourcesHelper.Resources("FileCanNotSend/Text");
            }
            else if (param == "Tip")
            {
                convResult = ResourcesHelper.Resources("MiracastSetting/Text");
            }
            else if (param == "Right")
            {
                convResult = ResourcesHelper.Resources("ToSetting/Text");
            }
            return convResult;
        }

        /// <summary>
        /// This holds the texts for confirming a disconnect of the cross-screen collaboration. The
        /// right button shows the OK caption.
        /// </summary>
        private string DisconnectAdvancedConverter(string param)
        {
            string convResult = "";
            if (param == "Title")
            {
                convResult = ResourcesHelper.Resources("DisconnectCrossScreenCollaboration/Text");
            }
            else if (param == "Tip")
            {
                convResult = ResourcesHelper.Resources("WhetherToDisconnectDevice/Text");
            }
            else if (param == "Right")
            {
                convResult = ResourcesHelper.Resources("OKButton/Text");
            }
            return convResult;
        }

        /// <summary>
        /// This holds the texts for cancelling a receive. The right button shows the OK caption.
        /// </summary>
        private string CancleReciveTaskConverter(string param)
        {
            string convResult = "";
            if (param == "Title")
            {
                convResult = ResourcesHelper.Resources("CancelReceiving/Text");
            }
            else if (param == "Tip")
            {
                convResult = ResourcesHelper.Resources("YouWillNotBeAbleToReceiveThisFile/Text");
            }
            else if (param == "Right")
            {
                convResult = ResourcesHelper.Resources("OKButton/Text");
            }
            return convResult;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string result = string.Empty;
            string param = parameter as string;
            // A null value throws NullReferenceException at ToString before any parsing.
            if (Enum.TryParse(value.ToString(), out LanviRaPopDialogType dialogType))
            {
                switch (dialogType)
                {
                    case LanviRaPopDialogType.CancelTask:
                        result = CancelTaskConverter(param);
                        break;

                    case LanviRaPopDialogType.CancelAllTask:
                    case LanviRaPopDialogType.CancelAllDevieAllTask:
                        result = CannelAllTaskConverter(param);
                        break;

                    case LanviRaPopDialogType.MiracastSet:
                        result = MiracastSetConverter(param);
                        break;

                    case LanviRaPopDialogType.DisconnectAdvanced:
                        result = DisconnectAdvancedConverter(param);
                        break;

                    case LanviRaPopDialogType.CancelReceiveTask:
                        result = CancleReciveTaskConverter(param);
                        break;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
