namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// Asks whether the PC manager should keep running (called by the host).
/// </summary>
public interface IMirrorServices
{
    void ShowRunPcManagerToast();
}
