/*
 * Reads string values by key from the application's main resource map, and fetches named Style
 * entries from the ButtonStyle.xaml dictionary.
 */
using System.Windows;
using Windows.ApplicationModel.Resources.Core;
namespace ZalteVel.Helper
{
    public class ResourcesHelper
    {

        public static string Resources(string str)
        {
            return ResourceManager.Current.MainResourceMap.GetValue(str).ValueAsString;
        }

        public static Style GetButtonStyle(string str)
        {
            // Each call loads a new dictionary from the pack URI. A missing key, or a key whose
            // entry is not a Style, returns an empty Style rather than null.
            ResourceDictionary resources = new ResourceDictionary { Source = new Uri("pack://application:,,,/Themes/Styles/ButtonStyle.xaml", UriKind.RelativeOrAbsolute) };
            if (resources.Contains(str))
            {
                if (resources[str] is Style)
                    return (Style)resources[str];
                else
                    return new Style();
            }
            else
                return new Style();
        }
    }
}
