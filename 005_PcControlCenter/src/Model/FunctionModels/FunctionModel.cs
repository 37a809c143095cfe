/*
 * Observable base for the function buttons: description, error tip, SVG icon, a command and the
 * Opened, Opening and Enable flags, each raised through SetProperty. The command is fixed at
 * construction. Subclasses may reset the function type and write the protected backing fields
 * directly, which skips change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper;
using Microsoft.UI.Xaml.Media.Imaging;
using System.Windows.Input;

namespace PcControlCenter.Model.FunctionModels
{
    public class FunctionModel : ObservableObject, IFunctionModel
    {
        protected bool _opened = false;
        protected bool _opening = false;
        protected SvgImageSource _iconPath;
        protected string _description;
        protected string _errorTipText;
        public string Description
        {
            get => _description;
            set { SetProperty(ref _description, value); }
        }
        public string ErrorTipText
        {
            get => _errorTipText;
            set { SetProperty(ref _errorTipText, value); }
        }

        public FunctionType FuncType { get; protected set; }

        public SvgImageSource IconPath
        {
            get => _iconPath;
            set { SetProperty(ref _iconPath, value); }
        }
        public ICommand ButtonAction { get; }

        public bool Opened
        {
            get => _opened; 
            set { SetProperty(ref _opened, value); }
        }

        public bool Opening
        {
            get => _opening;
            set { SetProperty(ref _opening, value); }
        }

        public bool Enable { get => _enable; set { SetProperty(ref _enable, value); } }
        /// <summary>
        /// Enable starts true, so a new button is usable until something disables it; Opened and
        /// Opening both start false.
        /// </summary>
        protected bool _enable = true;

        public FunctionModel(FunctionType type, string description, SvgImageSource iconPath, ICommand buttonAction)
        {
            FuncType = type;
            IconPath = iconPath;
            Description = description;
            ButtonAction = buttonAction;
        }
    }
}
