/*
 * Handles two update-related page requests by writing to fields of the OTAViewModel singleton.
 * check_update_state stores its id, clears _isToSettingPage and starts an update check.
 * register_app_update_status_change stores its id in a separate field and sets _isToSettingPage to
 * true. Any other name, or an exception, returns false.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Models;
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.ViewModels;
using PcManagerSharedLib;
using PcControlCenter.Services.UI.MainView.Interfaces;

namespace MivoLia.WebView.Setting
{
    public class JsOTA
    {
		public static JsOTA GetInstance() {
			return _instance.Value;
		}

		/// <summary>
		/// 处理关于业务状态请求
		/// </summary>
		/// <param name="method"></param>
		/// <param name="json_element"></param>
		/// <param name="query_id"></param>
		/// <returns></returns>
		public bool HandlOTABussiness(string method, JsonElement json_element, Int64 query_id)
        {
			try{
				if (method == "check_update_state"){
                    // The id and flag are set before CheckUpdate starts, so whatever the view
                    // model does with the check result can read them.
                    OTAViewModel.GetInstance()._queryId = query_id;
                    OTAViewModel.GetInstance()._isToSettingPage = false;
					OTAService.GetInstance().CheckUpdate();
				} else if (method == "register_app_update_status_change"){
					OTAViewModel.GetInstance()._queryIdForAppStatusChange = query_id;
                    OTAViewModel.GetInstance()._isToSettingPage = true;
				} else {
					return false;
				}
				return true;
			} catch {
				return false;
			}
		}

		private static Lazy<JsOTA> _instance = new Lazy<JsOTA>(() => new JsOTA());
    }
}
