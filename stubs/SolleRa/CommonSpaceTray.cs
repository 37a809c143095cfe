// STAND-IN (continued) for SolleRa.CommonSpace: the tray icon the native side draws and whose
// clicks it reports (TrayControlWrapper), and the background service checker that repairs the
// service (ServiceCheckerCLrWrapper). Here no tray icon is drawn, so no click arrives; a service
// repair reports every service repaired, none being known to be down.
namespace SolleRa.CommonSpace
{
    public enum ServiceTypeWrapper
    {
        kMAFSvr = 0,
        kMiService = 1
    }

    public interface IServiceCheckerWrapperUI
    {
        void OnMiServiceStateChange(bool service_status);
        void OnShowMiServiceError();
        void OnShowSvrError(ServiceTypeWrapper service_name);
        void OnRepairServiceSuccess(ServiceTypeWrapper service_name);
    }

    public interface ITrayControlWrapperUI
    {
        void OnOpenControlCenter();
        void OnTrayDoubleClick();
        void OnOpenTrayBox(int x, int y);
    }

    public class ServiceCheckerCLrWrapper
    {
        private static readonly ServiceCheckerCLrWrapper _instance = new();
        private readonly UIRegistry<IServiceCheckerWrapperUI> _uis = new();

        public static ServiceCheckerCLrWrapper GetInstance() => _instance;

        public void AddUI(IServiceCheckerWrapperUI ui) => _uis.Add(ui);

        public void HandleRepairService() => _uis.Raise(ui =>
        {
            ui.OnRepairServiceSuccess(ServiceTypeWrapper.kMAFSvr);
            ui.OnRepairServiceSuccess(ServiceTypeWrapper.kMiService);
        });
    }

    public class TrayControlWrapper
    {
        private static readonly TrayControlWrapper _instance = new();

        public static TrayControlWrapper GetInstance() => _instance;

        public void AddUI(ITrayControlWrapperUI ui)
        {
        }

        public void InitTrayWindow()
        {
        }

        public void UninitTrayWindow()
        {
        }

        /// <summary>The icon follows the system theme; nothing is drawn here.</summary>
        public void HandleUpdateThemeTray()
        {
        }
    }
}
