using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace MivoLia.Converters
{
    /// <summary>
    /// Visible when the OTA state is the one named by the converter parameter (e.g. "kOTAUpdate").
    /// </summary>
    public class OTAStateToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return StateToVisibility.Convert(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Visible when the privacy state is the one named by the converter parameter (e.g. "kPrivacyAgreed").
    /// </summary>
    public class PrivacyStateToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return StateToVisibility.Convert(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }

    internal static class StateToVisibility
    {
        public static Visibility Convert(object value, object parameter)
        {
            return value?.ToString() == parameter?.ToString() ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
