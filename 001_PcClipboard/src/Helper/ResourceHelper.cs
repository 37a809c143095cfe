using System.Windows;

namespace PcClipboard.Helper
{
    /// <summary>
    /// Looks up the application's resources (App.xaml), e.g. the file-type icons.
    /// </summary>
    public class ResourceHelper
    {
        public static ResourceHelper Instance { get; } = new ResourceHelper();

        public object FindResource(string key) => Application.Current?.TryFindResource(key);
    }
}
