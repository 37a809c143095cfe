using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Receives the camera and phone-call cooperation callbacks and shows their toasts.
/// </summary>
public interface ISynergyUIService : IBaseUIService
{
    /// <summary>
    /// The floating camera ball of the combined camera, while it is shown.
    /// </summary>
    DeviceCameraModel? CameraBall { get; set; }
}
