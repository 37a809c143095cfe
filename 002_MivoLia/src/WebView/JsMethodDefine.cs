namespace MivoLia.WebView
{
    /// <summary>
    /// Ids of the page's register_* listeners that native code answers later; -1 until registered.
    /// </summary>
    public static class JsMethodDefine
    {
        public static long RegisterOpenSystemOptimizatId = -1;
        public static long RegisterOpenSetPageId = -1;
    }
}
