/*
 * Combines the distributed-search wrapper UI with Init, and stores registration ids for
 * device-list and search-status updates.
 */
using SolleRa.CommonSpace;

namespace ZalteVel.Services.UI.Interface
{
    interface IDistSearchService : IDistSearchWrapperUI, IBaseUIService
    {
        void SetRegisterDevicesList(long id);
        void SetRegisterSearchStatus(long id);
    }
}
