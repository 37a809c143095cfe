namespace PcManagerSharedLib
{
    public static class AppConsts
    {
        /// <summary>
        /// Folder name under %LocalAppData%\MI and %ProgramData%\MI.
        /// </summary>
        public const string AppName = "MivoLia";
    }
}
