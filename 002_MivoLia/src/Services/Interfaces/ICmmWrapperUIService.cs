namespace MivoLia.Services.Interfaces
{
    /// <summary>
    /// Power events of the native common wrapper, and the page intents of the command line.
    /// </summary>
    public interface ICmmWrapperUIService
    {
        void Init();
        void HandleCMD(int intent);
        void HandleFeedback();
    }
}
