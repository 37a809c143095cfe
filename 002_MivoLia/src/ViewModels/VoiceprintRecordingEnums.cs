namespace MivoLia.ViewModels
{
    /// <summary>
    /// The dialog the voiceprint recording window shows.
    /// </summary>
    public enum RecordDialogType
    {
        None,
        Record,
        Update,
        Failed,
        Abnormal,
    }

    /// <summary>
    /// The meeting assistant's microphone check, as the number it replies.
    /// </summary>
    public enum MicrophoneStatus
    {
        InterMicrophone,
        InterMicrophoneMute,
        ExternalMicrophoneMute,
        NoMicrophone,
        WindowsAudioException,
        ServiceError,
    }

    /// <summary>
    /// The enrolment's result once its progress reaches 100.
    /// </summary>
    public enum RecordingResult
    {
        SUCCESS,
        FAILURE,
    }

    /// <summary>
    /// Why an enrolment failed, as the meeting assistant replies it.
    /// </summary>
    public enum RegistrationErrorCode
    {
        NOISE_TOO_LOUD = 1,
        RECORDING_DURATION_TOO_LONG,
        RECORDING_MUTE,
        DEVICE_NOT_ACTIVE,
        NotOpenedVaemicro,
        UNKNOW_ERROR,
    }
}
