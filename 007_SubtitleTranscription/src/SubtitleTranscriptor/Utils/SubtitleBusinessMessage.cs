namespace SubtitleTranscriptor.Utils
{
    /// <summary>
    /// Tells the host, through the messenger under MessageToke, that the subtitle window opened or
    /// closed.
    /// </summary>
    public class SubtitleBusinessMessage
    {
        public enum BusinessType
        {
            StartSubtitle,
            CloseSubtitle,
        }

        public const string MessageToke = nameof(SubtitleBusinessMessage);

        public BusinessType CurBusinessType { get; set; }
    }
}
