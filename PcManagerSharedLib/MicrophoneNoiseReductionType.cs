namespace PcManagerSharedLib
{
    /// <summary>
    /// The "mode" of set_ai_noise_canceling_mode: 0 is off and 2 is the mode the toggle turns on.
    /// </summary>
    public enum MicrophoneNoiseReductionType
    {
        Disable = 0,
        MultiPersonNoiseReduction = 1,
        SingleVoiceNoiseReduction = 2,
        AiNoiseReduction = 3,
        ExternalMicrophoneNoiseReduction = 4,
    }
}
