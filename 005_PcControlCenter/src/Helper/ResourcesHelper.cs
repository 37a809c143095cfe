/*
 * Looks up localized strings in two subtrees of the app's main resource map, one under
 * PcControlCenter/Resources and one under Resources. Both use a single view-independent context
 * built once in the static constructor. A missing key comes back as an empty string. The class
 * also fetches named button styles from a XAML dictionary.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using System;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.Resources.Core;

namespace PcControlCenter.Helper
{
    public class ResourcesHelper
    {
        private static ResourceContext s_resourceContext;
        private static ResourceMap s_resourceMap;
        private static ResourceMap s_MainResourceMap;

        static ResourcesHelper()
        {
            // View-independent, so lookups do not depend on a current view.
            s_resourceContext = ResourceContext.GetForViewIndependentUse();
            s_resourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("PcControlCenter/Resources");
            s_MainResourceMap = ResourceManager.Current.MainResourceMap.GetSubtree("Resources");
        }

        public static string Resources(string str)
        {
            return GetString(s_resourceMap, str);
        }

        public static string MainResources(string str)
        {
            return GetString(s_MainResourceMap, str);
        }

        private static string GetString(ResourceMap resourceMap, string str)
        {
            ResourceCandidate resourceCandidate = null;
            try
            {
                resourceCandidate = resourceMap.GetValue(str, s_resourceContext);
            }
            catch (Exception)
            {
                // A missing key throws here; it gives the empty string below.
            }
            if (resourceCandidate != null)
            {
                return resourceCandidate.ValueAsString;
            }

            // The result is the same for a missing key and a failed lookup, so callers cannot tell
            // the two apart.
            return "";
        }

        public static Style GetButtonStyle(string str)
        {
            // The dictionary is loaded anew on each call; a missing key yields an empty Style,
            // while an entry that exists but is not a Style yields null.
            var resourceDictionary = new ResourceDictionary { Source = new Uri("ms-appx:///PcControlCenter/Themes/Styles/ButtonStyle.xaml", UriKind.RelativeOrAbsolute) };
            if (!resourceDictionary.ContainsKey(str))
            {
                return new Style();
            }

            return resourceDictionary[str] as Style;
        }
    }
}
