namespace PcControlCenter.ViewModels
{
    /// <summary>
    /// The function items of the phone, pad and TV device pages.
    /// </summary>
    public enum FuncItemType
    {
        RingSearch,
        MirrorFromPhone,
        CloneCastToPad,
        ExtendCastToPad,
        KMShareToPad,
        CloneCastToTV,
        ExtendCastToTV,
        WindowCastToTV
    }
}
