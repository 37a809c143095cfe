namespace ZalteVelSharedLib
{
    public static class AppConsts
    {
        /// <summary>
        /// Folder name under %LocalAppData%\MI (web view profile, search history).
        /// </summary>
        public const string AppName = "JalmeVel";
    }
}
