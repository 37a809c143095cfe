/*
 * Function button with two commands. The left command also serves as the base ButtonAction, and
 * either command is null when omitted.
 */
using static PcControlCenter.Helper.EnumDefinition;
using Microsoft.UI.Xaml.Media.Imaging;
using System.Windows.Input;

namespace PcControlCenter.Model.FunctionModels
{
    public class FunctionMultiCommandModel : FunctionModel
    {
        public ICommand LeftButtonAction { get; }

        public ICommand RightButtonAction { get; }

        public FunctionMultiCommandModel(FunctionType type, string description, SvgImageSource iconPath, ICommand leftButtonAction = null, ICommand rightButtonAction = null)
            : base(type, description, iconPath, leftButtonAction)
        {
            LeftButtonAction = leftButtonAction;
            RightButtonAction = rightButtonAction;
        }
    }
}
