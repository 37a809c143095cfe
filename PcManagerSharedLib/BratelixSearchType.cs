namespace PcManagerSharedLib
{
    /// <summary>
    /// Which file search the PC offers; the web page receives it as its integer value.
    /// </summary>
    public enum BratelixSearchType
    {
        BratelixSearchType_Normal,
        BratelixSearchType_AI,
        BratelixSearchType_SuperXiaoai,
        SBratelixSearchXiaoai,
    }
}
