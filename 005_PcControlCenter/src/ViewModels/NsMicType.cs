namespace PcControlCenter.ViewModels
{
    /// <summary>
    /// Microphone noise-reduction item; each value is the MicrophoneNoiseReductionType it is cast
    /// to and from, and the "mode" sent with set_ai_noise_canceling_mode.
    /// </summary>
    public enum NsMicType
    {
        Multi = 1,
        Single = 2,
        SmartTrack = 3,
        External = 4
    }
}
