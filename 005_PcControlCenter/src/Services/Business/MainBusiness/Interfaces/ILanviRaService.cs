using System.Windows.Input;
using PcControlCenter.Helper;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// LanviRa (file transfer): its window and its receive switch.
/// </summary>
public interface ILanviRaService
{
    /// <summary>
    /// Opens the send window; the parameter is the EnumDefinition.Source it was opened from.
    /// </summary>
    ICommand OpenLanviRaWindowCommand { get; }

    void OpenLanviRa(bool open, EnumDefinition.Source source, int lastmidropstatus);

    /// <summary>
    /// Shows the receive switch's state on the control center's LanviRa button (002's settings page sets it).
    /// </summary>
    void UpdateLanviRaStatus(bool open);
}
