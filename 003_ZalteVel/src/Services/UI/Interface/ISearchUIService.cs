/*
 * Extends the search UI wrapper with Init, a search-result event, an error reply for a query id,
 * and a registration id for index file counts.
 */
using MidaNor;
using ZalteVel.JSNativeInterop.Defines;

namespace ZalteVel.Services.UI.Interface
{
    interface ISearchUIService : SearchUICLRWrapper, IBaseUIService
    {
        event Action<SearchRes> OnSearchResultEvent;
        void ReturnSearchErrorResponse(long lQueryId, SearchError searchErr);
        void SetRegisterIndexFilesCountID(long id);
    }
}
