using System.Collections.Generic;
using PcControlCenter.Helper;
using PcControlCenter.Model.FunctionModels;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// The control-centre panel: its window, navigation and function-button states.
/// </summary>
public interface IMainControlService
{
    Dictionary<FunctionType, IFunctionModel> SwitchFunction { get; set; }

    /// <summary>
    /// The panel's window, created on first use.
    /// </summary>
    WindowBase SubWindow { get; }
    bool SubWindowVisible { get; }

    void ShowSubPanel(SubViewType viewType, object arg = null);
    void CloseSubWindow();
    void GoBack();
    void SetFunctionButtonOpening(FunctionType functionType);
    void SetFunctionButtonOpened(FunctionType functionType);
    void SetFunctionButtonClosed(FunctionType functionType);
    void SetFunctionButtonEnable(FunctionType functionType, bool isEnable);
    void ShowFunctionButtonErrorTip(FunctionType functionType, string text);

    /// <summary>
    /// Refreshes the panel's function buttons and meeting settings from the current state.
    /// </summary>
    void UpdateMainUIState();
}
