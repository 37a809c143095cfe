/*
 * Static entry points for the control center. InitSmartShare builds the service container, starts
 * the smart-share wrapper with the command line and asks for the login status. UnInitSmartShare
 * tears that wrapper down only after a successful start. ShowMainPanel and CloseMainPanel drive
 * the main-control service, and opening the panel also sends an "expose" tracking event.
 */
using PcControlCenter.Helper;
using PcControlCenter.Services.UI.MainView.Interfaces;


namespace PcControlCenter
{
    using Microsoft.Windows.AppLifecycle;
    using Microsoft.Windows.AppNotifications;
    using Microsoft.UI.Xaml;
    using Windows.UI.Notifications;
    using global::PcControlCenter.Services.UI;
    using SolleRa.event_track_wrapper;
    using System.Diagnostics;
    using SolleRa;
    using PcManagerSharedLib;

    using System.Runtime.ConstrainedExecution;
    using Microsoft.Extensions.DependencyInjection;


    public class PcControlCenter
    {
        /// <summary>
        /// Resolved in the static constructor, which runs when the type is first touched, so this
        /// lookup happens before the body of InitSmartShare runs.
        /// </summary>
        private static IMainControlService s_mainControlService;
        /// <summary>
        /// Set only after the wrapper's Init returns, so UnInitSmartShare skips UnInit if
        /// InitSmartShare never ran or threw before that point.
        /// </summary>
        private static bool _hasInit = false;


        static PcControlCenter()
        {
            s_mainControlService = IocHelper.Services.GetService<IMainControlService>();
        }

        public static void InitSmartShare(string commline)
        {
            IocHelper.Init();
            MiSmartShareWrapper.GetInstance().Init(commline);
            _hasInit = true;
            // Runs after the flag is set, so a throw here still lets UnInitSmartShare clean up the
            // wrapper.
            MiAccountBusinessCLRWrapper.GetInstance().HandleGetLoginStatus();
        }

        public static void UnInitSmartShare()
        {
            if (_hasInit == true)
            {
                MiSmartShareWrapper.GetInstance().UnInit();
            }
        }

        public static void ShowMainPanel()
        {
            LogHelper.Debug("PcControlCenter", "ShowMainPanelStart", "ShowMainPanel");

            // Opens the main page sub-view with no extra argument.
            s_mainControlService.ShowSubPanel(Helper.EnumDefinition.SubViewType.MainPage, null);
            TrackEventPropertiesWrapper wrapper = new TrackEventPropertiesWrapper();
            wrapper.AddProperty("tip", "1262.20.1.1.29796");
            wrapper.AddProperty("model_type", "电脑");
            wrapper.AddProperty("peer_device_type", "");
            wrapper.AddProperty("peer_device_model", "");
            wrapper.AddProperty("source", "点击托盘");

            // The event is sent after the panel is asked to show, with the five properties
            // collected above.
            OneTrackWrapper.GetInstance().TrackEvent("expose", wrapper);
        }

        public static void CloseMainPanel()
        {
            s_mainControlService.CloseSubWindow();
        }
    }
}
