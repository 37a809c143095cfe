using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters
{
    class EarphoneStatus2VisibilityConverter: IValueConverter
    {
        /// <summary>
        /// converter from status to Visibility
        /// </summary>
        /// <param name="value">original value to convert</param>
        /// <param name="targetType">The type of the target property</param>
        /// <param name="parameter">original parameter</param>
        /// <param name="language">converting culture.Windows uses language tags in the BCP-47 format,such as "en-US" or "fr-FR"</param>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility visibility = Visibility.Collapsed;
            // value.ToString() throws on a null binding value; a name or number that is not a
            // defined status keeps the default Collapsed.
            if (Enum.TryParse(value.ToString(), out EnumDefinition.EarphoneStatus deviceEnum))
            {
                switch (deviceEnum)
                {
                    case EnumDefinition.EarphoneStatus.kConnected:
                        visibility = Visibility.Visible;
                        break;
                    case EnumDefinition.EarphoneStatus.kUnConnect:
                    case EnumDefinition.EarphoneStatus.Unknow:
                    case EnumDefinition.EarphoneStatus.kConnectFailure:
                        visibility = Visibility.Collapsed;
                        break;
                }
            }

            // The "closeButton" parameter inverts the result, so the close button shows exactly
            // when the earphone is not connected, including unparsed values.
            if(parameter != null && parameter.ToString() == "closeButton")
            {
                visibility = visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
