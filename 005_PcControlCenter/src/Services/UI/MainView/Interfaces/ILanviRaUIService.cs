using System;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcControlCenter.window.LanviRaWindow;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Keeps the LanviRa (file transfer) devices, tasks, pages and windows, fed by the native callbacks.
/// </summary>
public interface ILanviRaUIService : IBaseUIService
{
    LanviRaFromMenuPageViewModel dropFromMenuPageVM { get; set; }
    LanviRaFromControlCenterViewModel dropContorlCenterPageVM { get; set; }
    LanviRaSendListPageViewModel dropTaskListPageVM { get; set; }
    IntPtr LanviRaTaskListWindowHandle { get; set; }
    LanviRaFromControlCenterWindow DropFromControlCenterWindow { get; set; }

    void RemoveUITask(uint _deviceid, uint _taskid, bool all);
    void RemoveLsitUITask(uint _deviceid, int _taskid, bool all);

    /// <summary>
    /// Puts the devices of a LanviRa view model back to their idle status once their tasks are done.
    /// </summary>
    T ReSetDeviceStatus<T>(T viewModel);
    void UpdateDeviceShowVisibilityProperty();
    void ResetDeviceShowVisibilityProperty();
}
