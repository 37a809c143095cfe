/*
 * Carries the cluster type and action mode that are passed as the parameter when navigating to the
 * device list page.
 */
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Views.SubViews
{
    /// <summary>
    /// 设备列表页导航参数
    /// </summary>
    public class DeviceListPageNavArgs
    {
        public DeviceListClusterType ClusterType;

        public SynergeyActionMode Mode;
    }
}
