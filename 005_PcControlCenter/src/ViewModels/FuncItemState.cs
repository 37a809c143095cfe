namespace PcControlCenter.ViewModels
{
    /// <summary>
    /// State of a device function item; the first three follow DeviceSubWorkState, which is cast
    /// to this type.
    /// </summary>
    public enum FuncItemState
    {
        Normal,
        Opening,
        Opened,
        Error,
        Disable
    }
}
