namespace PcManagerSharedLib
{
    public static class ControlCenterMethodDefine
    {
        /// <summary>
        /// Query id of the control center's requests; replies with this id go back to the control
        /// center. -1 is the broadcast id, so this one differs from it.
        /// </summary>
        public const long PcControlQueryId = -2;

        /// <summary>
        /// Error code of a failed meeting-assistant request: the module bridge's code for a request
        /// no module could run (the SvrCModuleClrWrapper stand-in's ErrorModuleUnavailable).
        /// </summary>
        public const int MeetingAssistantErrorCode = -1;
    }
}
