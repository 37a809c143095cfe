/*
 * Singleton whose init and uninit only start and stop the shared PipeService connection.
 */
using System;

namespace MivoLia.Services
{
    internal class PluginService
    {
        private static readonly Lazy<PluginService> _instance = new Lazy<PluginService>(() => new PluginService());
        private PluginService() { }
        public static PluginService GetInstance()
        {
            return _instance.Value;
        }

        public void InitPlugins()
        {
            PipeService.GetInstance().StartPipe();
        }


        public void UnInitPlugins()
        {
            PipeService.GetInstance().StopPipe();
        }
    }
}
