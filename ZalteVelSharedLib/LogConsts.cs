namespace ZalteVelSharedLib
{
    /// <summary>
    /// Tag that prefixes the program's own log lines.
    /// </summary>
    public static class LogConsts
    {
        public const string AppTag = AppConsts.AppName;
    }
}
