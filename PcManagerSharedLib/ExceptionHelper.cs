namespace PcManagerSharedLib
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Hooked to Application.UnhandledException: logs the exception; Handled is left as it is.
        /// </summary>
        public static void OnUnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            LogHelper.Error(LogConsts.AppTag, $"UnhandledException: {e.Message}\n{e.Exception}", nameof(OnUnhandledException));
        }
    }
}
