/*
 * Hosts the toast list bound to the view model supplied by the toast UI service. Whenever the
 * items control resizes, it reports the widest toast width and the page height back to that
 * service, which recalculates the toast position. Pointer enter and exit on earphone popup items
 * track hovering, so a timed-out popup closes when the pointer leaves.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.NotifyToasts;
using PcManagerSharedLib;
using System;
using System.Diagnostics;
using System.Linq;
using Windows.Storage;

namespace PcControlCenter.Views.NotifyToasts
{
    public sealed partial class NotifyToastPage : Page
    {
        private NotifyToastViewModel _viewModel;
        public NotifyToastPage()
        {
            this.InitializeComponent();
            _viewModel = IocHelper.Services.GetService<INotifyToastUIService>().GetNotifyToastViewModel();
            // The page binds to the view model the service returns, so toasts held by that view
            // model appear here.
            DataContext = _viewModel;
        }

        private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            int width = 0;
            foreach (var toastModel in _viewModel.ToastModels)
            {
                // Keeps the largest PopupPageWidth, truncated to int: widths 320.7 and 280 give
                // 320, and an empty list gives 0.
                width = (int)Math.Max(toastModel.PopupPageWidth, width);
            }
            // Height comes from the page's RenderSize, not from the resized items control.
            var height =(int) RenderSize.Height;
            LogHelper.Debug(nameof(NotifyToastPage), $"ItemsControl_SizeChanged,width:{width},height:{height}");

            IocHelper.Services.GetService<INotifyToastUIService>().RecalcToastPosition(width, height);
        }

        private void StackPanel_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            LogHelper.Debug(nameof(NotifyToastPage), $"StackPanel_PointerEntered");
            // Only EarphonePopModel items are tracked; other data contexts are ignored.
            if (((StackPanel)sender).DataContext is EarphonePopModel model)
            {
                model.PointerEntered =true;
            }
        }

        private void StackPanel_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            LogHelper.Debug(nameof(NotifyToastPage), $"StackPanel_PointerExited");

            if (((StackPanel)sender).DataContext is EarphonePopModel model)
            {
                // With no current device the method returns before clearing PointerEntered, so
                // that flag stays true.
                if (model.CurrentDevice == null)
                {
                    return;
                }
                model.PointerEntered =false;
                // Closes only if the timeout has already passed and the device is in neither
                // connect-success state.
                if (model.IsTimeout && 
                    (model.CurrentDevice?.ConnectState != SolleRa.ConnectStateWrapper.眼镜连接成功)
                    && (model.CurrentDevice?.ConnectState != SolleRa.ConnectStateWrapper.音频设备连接成功))
                {
                    model.CloseBtnAction?.Invoke();
                }
            }
        }
    }
}
