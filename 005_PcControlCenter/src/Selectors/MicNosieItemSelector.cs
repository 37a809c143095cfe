/*
 * Picks the single-line or double-line template for an NsMicItemModel from its ItemType. Other
 * items, other item types or a container that is not a FrameworkElement yield null.
 */
using PcControlCenter.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace PcControlCenter.Selectors
{
    public class MicNosieItemSelector : DataTemplateSelector
    {
        public DataTemplate SingleLineItemDataTemplate { get; set; }
        public DataTemplate DoubleLineItemDataTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // Only NsMicItemModel items are handled; the is-check also excludes null.
            if (container as FrameworkElement != null && item != null && item is NsMicItemModel)
            {
                switch ((item as NsMicItemModel).ItemType)
                {
                    case NsItemType.SingleLine:
                        return SingleLineItemDataTemplate;
                    case NsItemType.DoubleLine:
                        return DoubleLineItemDataTemplate;
                }
            }

            return null;
        }
    }
}
