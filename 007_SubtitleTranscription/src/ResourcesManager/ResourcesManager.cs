/*
 * Looks up a localized string by key in the app's main resource map, under the
 * SubtitleTranscriptor/Resources subtree, using a view-independent resource context.
 */
using Windows.ApplicationModel.Resources.Core;

namespace SubtitleTranscription.ResourcesManager
{
    public class ResourcesManager
    {
        public static string Resources(string str)
        {
            ResourceContext context = ResourceContext.GetForViewIndependentUse();
            
            ResourceCandidate resource = ResourceManager.Current.MainResourceMap.GetSubtree("SubtitleTranscriptor/Resources").GetValue(str, context);
            if (resource != null)
            {
                return resource.ValueAsString;
            }
            // A key with no matching resource yields an empty string, not null.
            return "";
        }
    }
}
