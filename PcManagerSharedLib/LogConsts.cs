namespace PcManagerSharedLib
{
    /// <summary>
    /// Tags that prefix log lines, one per program part.
    /// </summary>
    public static class LogConsts
    {
        public const string AppTag = AppConsts.AppName;
        public const string ControlCenter = "PcControlCenter";
    }
}
