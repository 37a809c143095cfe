/*
 * Extends the update wrapper UI with Init and a handler for search-service status.
 */
using MidaNor;

namespace ZalteVel.Services.UI.Interface
{
    interface IUpdateService : UpdateUICLRWrapper, IBaseUIService
    {
        void HandleServiceStatus(SearchServiceStatus status);
    }
}
