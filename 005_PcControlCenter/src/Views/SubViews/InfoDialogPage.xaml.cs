/*
 * Shows details of one TV device in a page hosted by its own window, binding the page to a view
 * model built from that device and closing that window from the close button.
 */
namespace PcControlCenter.Views.SubViews
{
    using Microsoft.UI.Windowing;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Data;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Markup;
    using Microsoft.UI.Xaml.Media;
    using Microsoft.UI.Xaml.Navigation;
    using global::PcControlCenter.Model.DeviceModels;
    using global::PcControlCenter.ViewModels;
    using System.Runtime.CompilerServices;
    using Windows.Foundation;
    using Windows.Foundation.Collections;

#nullable enable

    
    public sealed partial class InfoDialogPage : Page
    {
        
        private InfoDialogViewModel _viewModel = null!;

        
        private Window _window = null!;

        public InfoDialogPage(DeviceTVModel device, Window window)
        {
            this.InitializeComponent();
            // The view model is built only after InitializeComponent, and is then set as
            // DataContext so the page's XAML bindings read from it.
            _viewModel = new InfoDialogViewModel(device);
            this.DataContext = _viewModel;
            _window = window;
        }

        
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing the host window ends the dialog; the null-conditional skips the call if no
            // window was passed.
            _window?.Close();
        }
    }
}
