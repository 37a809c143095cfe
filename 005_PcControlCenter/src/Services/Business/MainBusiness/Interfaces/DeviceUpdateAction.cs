/*
 * Kinds of device-list change; None is zero and the default.
 */
namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

public enum DeviceUpdateAction
{
    None,
    FeatureAdd,
    FeatureRemove,
    DeviceAdd,
    DeviceRemove
}
