namespace PcManagerSharedLib
{
    /// <summary>
    /// Stored and sent values of an on/off setting.
    /// </summary>
    public static class ButtonStatus
    {
        public const int Close = 0;
        public const int Open = 1;
    }
}
