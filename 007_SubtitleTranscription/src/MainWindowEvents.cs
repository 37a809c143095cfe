namespace SubtitleTranscription
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Sent on the UI thread once the account token is got; BusinessImplement then opens the
        /// subtitle window.
        /// </summary>
        public class SubtitleTranscriptionEvent
        {
        }
    }
}
