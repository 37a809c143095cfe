using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using PcCSharpIPC.IPCDataProtocol;

namespace PcClipboard.DataConverters
{
    /// <summary>
    /// Visible for items copied on this computer: only those can be copied to the cross-device store.
    /// </summary>
    public class CopySourceToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is CopySource.Local ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
