/*
 * Empty page that SubViewPage treats as the frame's blank starting entry.
 */
using Microsoft.UI.Xaml.Controls;

namespace PcControlCenter.Views.SubViews
{
    public sealed partial class BlankPage : Page
    {
        public BlankPage()
        {
            InitializeComponent();
        }
    }
}
