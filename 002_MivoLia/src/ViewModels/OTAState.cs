namespace MivoLia.ViewModels
{
    /// <summary>
    /// What the update page shows: up to date, an update offered, or an update that must be installed.
    /// </summary>
    public enum OTAState
    {
        kOTAlatest,
        kOTAUpdate,
        KOTAEnforceUpdate,
    }
}
