namespace MivoLia.ViewModels
{
    /// <summary>
    /// The consent state the privacy dialog shows: not yet agreed, agreed, or being withdrawn.
    /// </summary>
    public enum PrivacyState
    {
        kPrivacyWithoutAgree,
        kPrivacyAgreed,
        kPrivacyWithdrawAgree,
    }

    /// <summary>
    /// Where the privacy dialog is shown from; the program shows it at first setup.
    /// </summary>
    public enum UIType
    {
        kFirstSetup,
    }

    /// <summary>
    /// The popup_privacy result sent to the page as its number: a close other than agree/reject.
    /// </summary>
    public enum PopupPrivacyResult
    {
        kOther,
    }
}
