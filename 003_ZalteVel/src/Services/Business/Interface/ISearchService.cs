/*
 * The contract by which the client sends search requests and setting changes to the search core.
 * It also reads, adds, clears and removes search-history entries for each device id.
 */
using MidaNor;

namespace ZalteVel.Services.Business.Interface
{
    public interface ISearchService
    {
        // client --> search-core
        void OnSearch(SearchParam param);
        /// <summary>
        /// These setting-update calls each take a native-sized integer lParam rather than a typed
        /// value.
        /// </summary>
        void OnSearchPathUpdate(nint lParam);
        void OnAiSearchSwitchUpdate(nint lParam);
        void OnAiIndexPathUpdate(nint lParam);
        void OnTimeOfCreateIndexUpdate(nint lParam);

        void OnGetSearchHistories(long query_id, string device_id);
        void AddSearchHistory(string keyword, string device_id);
        void ClearSearchHistory(string device_id);
        void RemoveRecord(string keyword, string device_id);
        /// <summary>
        /// Takes only a keyword, unlike OnSearch, which takes a full SearchParam.
        /// </summary>
        void SearchForceByPass(string keyword);
        void SearchMatchPoints(MatchPointsSearchParam param);
    }
}
