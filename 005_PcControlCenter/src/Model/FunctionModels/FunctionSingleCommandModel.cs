/*
 * Function button whose icon comes from UtilsHelper for its function type in the closed state,
 * with an optional single command.
 */
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using System.Windows.Input;

namespace PcControlCenter.Model.FunctionModels
{
    public class FunctionSingleCommandModel : FunctionModel
    {
        public FunctionSingleCommandModel(string description, FunctionType funcType, ICommand buttonAction = null)
            : base(funcType, description, UtilsHelper.ConvertFuncStatusToIcon(funcType, false), buttonAction)
        {
        }
    }
}
