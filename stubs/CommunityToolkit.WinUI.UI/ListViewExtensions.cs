// STAND-IN for CommunityToolkit.WinUI.UI's ListViewBase extension (the package is not served):
// scrolls an item into view at the asked placement, then by the extra offsets.
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace CommunityToolkit.WinUI.UI
{
    public enum ScrollItemPlacement
    {
        Default,
        Left,
        Top,
        Center,
        Right,
        Bottom,
    }

    public static class ListViewExtensions
    {
        public static async Task SmoothScrollIntoViewWithItemAsync(this ListViewBase listViewBase, object item,
            ScrollItemPlacement itemPlacement = ScrollItemPlacement.Default, bool disableAnimation = false,
            bool scrollIfVisible = true, int additionalHorizontalOffset = 0, int additionalVerticalOffset = 0)
        {
            if (!scrollIfVisible && listViewBase.ContainerFromItem(item) is FrameworkElement shown && shown.ActualHeight > 0)
            {
                return;
            }
            var alignment = itemPlacement is ScrollItemPlacement.Top or ScrollItemPlacement.Left
                ? ScrollIntoViewAlignment.Leading : ScrollIntoViewAlignment.Default;
            listViewBase.ScrollIntoView(item, alignment);
            await Task.Yield();
            var scrollViewer = FindScrollViewer(listViewBase);
            if (scrollViewer != null && (additionalHorizontalOffset != 0 || additionalVerticalOffset != 0))
            {
                scrollViewer.ChangeView(scrollViewer.HorizontalOffset + additionalHorizontalOffset,
                    scrollViewer.VerticalOffset + additionalVerticalOffset, null, disableAnimation);
            }
        }

        private static ScrollViewer FindScrollViewer(DependencyObject element)
        {
            if (element is ScrollViewer scrollViewer)
            {
                return scrollViewer;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = FindScrollViewer(VisualTreeHelper.GetChild(element, i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
