/*
 * Enums for toast notifications: the button colour style and the kind of notify toast, each with
 * explicit values counting up from zero.
 */
using System.Windows;

namespace ZalteVel.Helper
{
    public class EnumDefinition
    {
        public enum ToastButtonStyle
        {
            kGrayBlackButton = 0,
            kBlueWhiteButton = 1,
            kRedWhilteButton = 2
        }

        public enum NotifyToastType
        {
            CommonNotifyType = 0,
            LongContentType  = 1,
            FirstCloseType   = 2,
            GeneralType      = 3,
        }
    }
}
