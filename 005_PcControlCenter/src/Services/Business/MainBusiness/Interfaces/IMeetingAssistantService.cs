using PcControlCenter.ViewModels;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// Meeting tools: noise reduction, portrait centring and live subtitles.
/// </summary>
public interface IMeetingAssistantService
{
    void OpenNoiseReduction(bool open);
    void OpenPortraitCenter(bool open);
    void OpenSubtitleTranscription(bool open);

    /// <summary>
    /// true when the PC suspends, false when it resumes.
    /// </summary>
    void NotifyPowerEvent(bool suspendOrResume);

    NoiseSuppressionViewModel GetNoiseSuppressionViewModel();
}
