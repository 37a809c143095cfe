/*
 * Shares one lazily created view-model whose commands close the app-start-failed popup; the reset
 * command also opens the function-key setting.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using MivoLia.PopWindows;
using MivoLia.WebView.Setting;

namespace MivoLia.ViewModels
{
    public partial class AppRunWarnViewModel
    {
        public static AppRunWarnViewModel GetInstance()
        {
            return _instance.Value;
        }
        [RelayCommand]
        public void AppStartFailedCancel()
        {
            PopWindow.GetInstance().CloseAppStartFailedWindow();
        }
        [RelayCommand]
        public void AppStartFailedReset()
        {
            PopWindow.GetInstance().CloseAppStartFailedWindow();
            // Runs only after the popup has closed.
            JsSetCommon.GetInstance().OpenSettingFunctionKey();
        }
        /// <summary>
        /// The default Lazy mode builds the instance once, thread-safely, on the first GetInstance
        /// call.
        /// </summary>
        private static Lazy<AppRunWarnViewModel> _instance = new(() => new AppRunWarnViewModel());
    }
}
