/*
 * Builds one application-wide dependency-injection container of singleton business and UI
 * services, then eagerly starts the UI ones. The static constructor runs ConfigureServices on
 * first use of the class. That call keeps the registration list in a static field and builds the
 * provider exposed by Services. Init later walks the kept list, resolves each registered service
 * type and calls Init on every instance that implements IBaseUIService. Any singleton not already
 * requested elsewhere is therefore constructed during Init rather than on a caller's first
 * request.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Services.Business.MainBusiness.Instances;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Instances;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;

namespace PcControlCenter.Helper
{
    public class IocHelper
    {
        /// <summary>
        /// Set only after a full pass of Init, so a second call returns at once and no UI service
        /// gets Init twice.
        /// </summary>
        private static bool _inited = false;
        /// <summary>
        /// 获取Services
        /// </summary>
        public static IServiceProvider Services { get; private set; }
        /// <summary>
        /// Kept after the provider is built because IServiceProvider does not expose its
        /// registrations; Init reads the service types from here.
        /// </summary>
        private static ServiceCollection serviceCollection;
        /// <summary>
        /// Runs once, before the first access to any static member, so Services and
        /// serviceCollection are both set before Init can read them.
        /// </summary>
        static IocHelper()
        {
            Services = ConfigureServices();
        }

        public static void Init()
        {
            if (_inited)
            {
                return;
            }
            foreach (var item in serviceCollection)
            {
                // Resolving by the registered interface type returns the one shared instance,
                // creating it on first call; services that are not IBaseUIService are still
                // created here, just not initialized.
                if (Services.GetService(item.ServiceType) is IBaseUIService baseService)
                {
                    baseService.Init();
                }
            }
            _inited = true;
        }
        // 配置服务
        private static IServiceProvider ConfigureServices()
        {
            var services = new ServiceCollection();
            services.AddSingleton<IDeviceService, DeviceService>();
            services.AddSingleton<IMiracastWindowService, MiracastWindowService>();
            services.AddSingleton<IAiotService, AiotService>();
            services.AddSingleton<IAppCallService, AppCallService>();
            services.AddSingleton<IMiracastService, MiracastService>();
            services.AddSingleton<IMeetingAssistantService, MeetingAssistantService>();
            services.AddSingleton<ILanviRaService, LanviRaService>();
            services.AddSingleton<IWindowsFunctionService, WindowsFunctionService>();
            services.AddSingleton<IHwRadioUIService, HwRadioUIService>();
            services.AddSingleton<ICommonWrapperService, CommonWrapperService>();
            services.AddSingleton<IMainControlService, MainControlService>();
            services.AddSingleton<IPhoneUIService, PhoneUIService>();
            services.AddSingleton<IPadUIService, PadUIService>();
            // Registered under an interface from SolleRa, so it resolves by that
            // type, not by a type in this project.
            services.AddSingleton<SolleRa.IMiracastWrapperUI, MiraCastUIService>();
            services.AddSingleton<IConnectionUIService, ConnectionUIService>();
            services.AddSingleton<ILanviRaUIService, LanviRaUIService>();
            services.AddSingleton<IEarphoneUIService, EarphoneUIService>();
            services.AddSingleton<IHandOffService, HandOffService>();
            services.AddSingleton<IClipboardSyncService, ClipboardSyncService>();
            services.AddSingleton<IMiAccountService, MiAccountService>();
            services.AddSingleton<INotifyToastUIService, NotifyToastUIService>();
            services.AddSingleton<IDeviceInfoService, DeviceInfoService>();
            services.AddSingleton<ISynergyUIService, SynergyUIService>();
            services.AddSingleton<INFCShareService, NFCShareService>();
            services.AddSingleton<IRelayUIService, RelayUIService>();
            services.AddSingleton<ILowPowerNotificationService, LowPowerNotificationService>();
            services.AddSingleton<IFirewallUIService, FirewallUIService>();
            services.AddSingleton<IMirrorServices, MirrorServices>();
            services.AddSingleton<IDistFileService, DistFileService>();
            services.AddSingleton<IMiTrustUIService, MiTrustUIService>();
            // Stored before building so Init walks exactly the registrations that went into the
            // provider.
            serviceCollection = services;
            return services.BuildServiceProvider();
        }
    }
}
