/*
 * Sort ranks for devices, rising from Low (0) to High (2).
 */
namespace PcControlCenter.Model.DeviceModels;

public enum DeviceSortPriority
{
    Low,
    Common,
    High
}
