namespace ZalteVel.JSNativeInterop.Defines
{
    /*************************************Intent*************************************/
    public enum IntentEnum
    {
        /// <summary>
        /// The explicit 100 is the value exchanged with the page, so it must not be renumbered.
        /// </summary>
        kOpenAISearchAndSearch = 100,
    }
    public enum QueryMode
    {
        Request,
        Cancel
    }

    public enum SearchError
    {
        /// <summary>
        /// The order gives the numeric values, so new members go at the end.
        /// </summary>
        SearchError_NO,
        SearchError_Folder_NO_EXSIT
    }

    /// <summary>
    /// SearchParam/SearchRes.search_target: "search" asks for the first page (best match and files by
    /// type), "search_by_file_type" for a flat, paged list.
    /// </summary>
    public enum SearchPageType : uint
    {
        SearchPageTypeDefault = 1,
        SearchPageTypeAll = 2,
    }
}
