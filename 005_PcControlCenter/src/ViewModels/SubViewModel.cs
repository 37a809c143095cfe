/*
 * Base view model for second-level pages. It resolves the main control service from IocHelper when
 * constructed and exposes a title, a help button command and a back-button flag, each raising
 * change notification through SetProperty.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

namespace PcControlCenter.ViewModels
{
    public class SubViewModel : ObservableObject
    {

        /// <summary>
        /// Resolved once in the constructor and kept for derived view models to use.
        /// </summary>
        protected IMainControlService _mainControlManager;

        private string _subViewTitle;//二级界面标题

        public string SubViewTitle
        {
            get => _subViewTitle;
            set => SetProperty(ref _subViewTitle, value);
        }

        public SubViewModel()
        {
            _mainControlManager = IocHelper.Services.GetService<IMainControlService>();
        }

        /// <summary>
        /// Set from outside through the property, so the help button has no command until one is
        /// assigned.
        /// </summary>
        private System.Windows.Input.ICommand helpButtonCommand;

        public System.Windows.Input.ICommand HelpButtonCommand
        {
            get { return helpButtonCommand; }
            set { SetProperty(ref helpButtonCommand, value); }
        }

        private bool _showBackButton;
        public bool ShowBackButton
        {
            get => _showBackButton; set => SetProperty(ref _showBackButton, value);
        }
    }
}
