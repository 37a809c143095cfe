namespace PcControlCenter.ViewModels
{
    /// <summary>
    /// Layout of a noise-reduction item: title only, or title and subtitle.
    /// </summary>
    public enum NsItemType
    {
        SingleLine,
        DoubleLine
    }
}
