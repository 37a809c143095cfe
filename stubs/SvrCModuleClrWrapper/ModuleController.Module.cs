// STAND-IN (continued) for SvrCModuleClrWrapper.ModuleController: the module's creation, the
// cookie, pop-up and config events of the native side, and the failure message of a request
// no module runs. No module runs here, so no cookie, pop-up or config event is raised.
using System;
using System.Collections.Generic;

namespace SvrCModuleClrWrapper
{
    public delegate void ModuleCookiesEventHandler(string method, string response);

    public delegate void ModuleConfigChangeEventHandler(ConfigMode mode, IDictionary<string, string> config);

    /// <summary>The icon tables the module hands over for the page's resources.</summary>
    public enum ConfigMode
    {
        kConfigSystemAccelerate,
        kConfigMeetingAssistant
    }

    public partial class ModuleController
    {
        /// <summary>The error message of a request no module could run: a response envelope as the page reads it.</summary>
        internal const string UnavailableMessage = "{\"code\":-1,\"data\":{},\"message\":\"module not available\"}";

        public event ModuleCookiesEventHandler OnCookiesEvent;

        public event ModuleSuccessEventHandler OnPopUpWindowsEvent;

        public event ModuleConfigChangeEventHandler OnConfigChangeEvent;

        /// <summary>Takes the module's creation; the event-tracking manager is the native tracker's pointer.</summary>
        public bool CreateSvrCModule(IntPtr track_manager)
        {
            return true;
        }
    }
}
