/*
 * Builds one dependency-injection container for the app and exposes it through a static property.
 * The static constructor registers every business and UI service as a singleton and builds the
 * provider on first use of the class. Init then resolves each registered service in registration
 * order and calls Init on those that are UI services, so all singletons are created at that point.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using ZalteVel.Services.Business.Instance;
using ZalteVel.Services.Business.Interface;
using ZalteVel.Services.UI.Instance;
using ZalteVel.Services.UI.Interface;

namespace ZalteVel.Helper
{
    public class IocHelper
    {
        public static IServiceProvider Services { get; private set; }

        static ServiceCollection serviceCollection;

        static IocHelper()
        {
            Services = ConfigureServices();
        }

        public static void Init()
        {
            // Walks the same collection the provider was built from, so a service added in
            // ConfigureServices needs no second list; non-UI services are still resolved here,
            // which creates them, but get no Init call.
            foreach (ServiceDescriptor serviceDescriptor in serviceCollection)
            {
                (Services.GetService(serviceDescriptor.ServiceType) as ZalteVel.Services.UI.Interface.IBaseUIService)?.Init();
            }
        }

        /// <summary>
        /// 初始化服务
        /// </summary>
        /// <returns>IOC容器</returns>
        private static IServiceProvider ConfigureServices()
        {
            serviceCollection = new ServiceCollection();
            serviceCollection.AddSingleton<IFileOperatorService, FileOperatorService>();
            serviceCollection.AddSingleton<ISearchService, SearchService>();
            serviceCollection.AddSingleton<IWebViewService, WebViewService>();
            serviceCollection.AddSingleton<ISeviceStateService, SeviceStateService>();
            serviceCollection.AddSingleton<ISearchUIService, SearchUIService>();
            serviceCollection.AddSingleton<IUpdateService, UpdateService>();
            serviceCollection.AddSingleton<IDistSearchService, DistSearchService>();
            serviceCollection.AddSingleton<INotifyToastUIService, NotifyToastUIService>();

            return serviceCollection.BuildServiceProvider();
        }
    }
}
