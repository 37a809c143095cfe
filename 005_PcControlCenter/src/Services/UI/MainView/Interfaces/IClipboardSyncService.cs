using PcCSharpIPC;
using PcCSharpIPC.IPCDataProtocol;

namespace PcControlCenter.Services.UI.MainView.Interfaces;

/// <summary>
/// Cross-device clipboard: the pipe server to PcClipboard.exe and the window it shows.
/// </summary>
public interface IClipboardSyncService : IBaseUIService
{
    IPcClipboardUIService? PcClipboardUIService { get; set; }
    IPCServer? PcClipboardServer { get; set; }
    void OpenCrossDeviceClipboardWindow(bool visible = false);
    void ShowPcClipboardGuid();
}
