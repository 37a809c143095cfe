/*
 * Hosts a nested Frame for sub-pages and navigates it with arguments that carry this page, its
 * shared view model and the caller's parameter. A callback passed to Navigate runs once, when the
 * frame next raises Navigated. GoBack either asks the main control service to show the main panel,
 * when the entry behind is BlankPage, or slides back within the frame.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcControlCenter.Views.SubViews;
using PcManagerSharedLib;
using System;
using System.Linq;

namespace PcControlCenter.Views
{
    public sealed partial class SubViewPage : Page
    {
        /// <summary>
        /// Null until the XAML frame exists.
        /// </summary>
        public Type CurrentPageType => SubViewFrame?.CurrentSourcePageType;
        private SubViewModel _viewModel;
        /// <summary>
        /// Stored by Navigate and cleared after one call, so each callback fires only for its own
        /// navigation.
        /// </summary>
        private Action _onNavigated;
        public SubViewPage()
        {
            InitializeComponent();
            _viewModel = new SubViewModel();
            SubViewFrame.Navigated += SubViewFrame_Navigated;
        }
        private void SubViewFrame_Navigated(object sender, NavigationEventArgs e)
        {
            _onNavigated?.Invoke();
            _onNavigated = null;
        }
        public void Navigate(Type pageType, Action onNavigated = null, object targetArguments = null, NavigationTransitionInfo navigationTransitionInfo = null)
        {
            try
            {
                // Navigating to the page already shown does nothing, and any new callback is
                // dropped.
                if (SubViewFrame.CurrentSourcePageType == pageType) return;
                // Leaving BlankPage gets no default transition; every other move slides in from
                // the bottom.
                if (navigationTransitionInfo == null && SubViewFrame.CurrentSourcePageType != typeof(BlankPage))
                {
                    navigationTransitionInfo = new SlideNavigationTransitionInfo() { Effect = SlideNavigationTransitionEffect.FromBottom };
                }
                var args = new NavigationRootPageArgs
                {
                    NavigationRootPage = this,
                    NavigationRootViewModel = _viewModel,
                    Parameter = targetArguments
                };
                // Set before the frame navigates so the Navigated handler can find it.
                _onNavigated = onNavigated;
                // Resets shared state so each destination page sets its own help command and back
                // button.
                _viewModel.HelpButtonCommand = null;
                _viewModel.ShowBackButton = true;
                SubViewFrame.Navigate(pageType, args, navigationTransitionInfo);
            }
            catch (Exception SubViewFrame_NavigatingException)
            {
                LogHelper.Error(nameof(SubViewPage), SubViewFrame_NavigatingException.Message);
            }
        }
        public void GoBack()
        {
            // BlankPage behind the current page means this is the first real page, so going back
            // closes the sub-panel instead of returning to the blank entry.
            if (SubViewFrame.CanGoBack && SubViewFrame.BackStack.LastOrDefault()?.SourcePageType == typeof(BlankPage))
            {
                var mainControl = IocHelper.Services.GetService<IMainControlService>();
                mainControl.ShowSubPanel(SubViewType.MainPage);
                return;
            }
            // Compares the type name as a string.
            if (SubViewFrame.CanGoBack && SubViewFrame.CurrentSourcePageType.Name != "MainViewPage")
            {
                SubViewFrame.GoBack(new SlideNavigationTransitionInfo { Effect = SlideNavigationTransitionEffect.FromLeft });
            }
        }
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            GoBack();
        }
    }

    /// <summary>
    /// Lets destination pages reach the host page and its view model along with the caller's
    /// parameter.
    /// </summary>
    public class NavigationRootPageArgs
    {
        public Microsoft.UI.Xaml.Controls.Page NavigationRootPage;
        public ObservableObject NavigationRootViewModel;
        public object Parameter;
    }
}
