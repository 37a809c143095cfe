/*
 * Forwards AI service state changes from the native service checker to the web page as a status of
 * 1 or 0. The status is posted under the id the page registered. Init adds this object as a UI
 * sink on ServiceCheckerCLrWrapper.
 */
using Microsoft.Extensions.DependencyInjection;
using SolleRa.CommonSpace;
using System.Text.Json.Nodes;
using ZalteVel.Helper;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;

namespace ZalteVel.Services.UI.Instance
{
    internal class SeviceStateService : ISeviceStateService, IServiceCheckerWrapperUI
    {
        /// <summary>
        /// Stays 0 until the page registers; changes are still posted under 0 before then.
        /// </summary>
        private long register_service_state_change_id_ = 0;

        public void SetRegisterServiceStateChangeID(long id)
        {
            register_service_state_change_id_ = id;
            return;
        }

        public void Init()
        {
            ServiceCheckerCLrWrapper.GetInstance().AddUI(this);
        }

        public void OnAIServiceStateChange(bool service_status)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},service_status:{service_status}", "OnAIServiceStateChange");

            var content = new JsonObject();

            // The bool is sent as 1 or 0.
            content.Add("status", service_status ? 1 : 0);
            var jsonMsg = JsonHelper.GenerateJsResponseJsonText(register_service_state_change_id_, content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            return;
        }

    }
}
