namespace ZalteVel.JSNativeInterop.Defines
{
    /// <summary>
    /// The method names as the router and the handlers name them: JsMethodDefine's, plus the six that
    /// JsMethodDefine spells differently.
    /// </summary>
    public class JsMethod : JsMethodDefine
    {
        public const string kSetWindowActive = kSetWindowActiveStatus;
        public const string kGetSearchHistory = kGetSearchHistroy;
        public const string kSearchByFileType = kTargetSearch;
        public const string kRegisterIndexingFilesCount = kRegisterIndexFilesCount;
        public const string kOpenFileFolder = kOpenFolder;
        public const string kTrackEvent = kRequestTrackEvent;
    }
}
