/*
 * Handles common settings switches (tray double-click and exit warning) and sends three
 * function-key requests from the native side to the page. Get methods compare the stored setting
 * with ButtonStatus.Open and reply through JsSetPageManage.PostButtonStatusResponse. Set methods
 * write the integer btn_switch value straight into LocalSettingsHelper and send no reply. Each
 * function-key method builds a params dictionary, round-trips it through JSON into a JsRequest,
 * and sends a persistent JsMessage on the UI dispatcher.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.ViewModels;

namespace MivoLia.WebView.Setting
{
    public class JsSetCommon
    {
		/// <summary>
		/// Stays -1 until register_function_key_changed arrives. After that it is the message id
		/// for set_function_key and resume_default_function_key.
		/// </summary>
		private Int64 _registerFunctionKeyQueryId = -1;
		private Int64 _registerExitWarnBtnQueryId = -1;

        public Int64 GetRegisterExitWarnBtnQueryId()
        {
            return _registerExitWarnBtnQueryId;
        }
        public Int64 GetRegisterFunctionKeyQueryId()
		{
			return _registerFunctionKeyQueryId;
		}

        public static JsSetCommon GetInstance() {
			return _instance.Value;
		}

		/// <summary>
		/// 处理关于业务状态请求
		/// </summary>
		/// <param name="method"></param>
		/// <param name="json_element"></param>
		/// <param name="query_id"></param>
		/// <returns></returns>
		public bool HandlCommonSetBussiness(string method, JsonElement json_element, Int64 query_id)
		{
			try
			{
				if (method == "set_double_click_tray_btn")
				{
					SetDoubleClickTrayBtn(method, json_element, query_id);
				}
				else if (method == "get_double_click_tray_btn")
				{
					GetDoubleClickTrayBtn(method, query_id);
				}
				else if (method == "set_exit_warn_btn")
				{
					SetExitWarnBtn(method, json_element, query_id);
				}
				else if (method == "get_exit_warn_btn")
				{
					GetExitWarnBtn(method, query_id);
				}
				else if (method == "register_exit_warn_btn")
				{
					_registerExitWarnBtnQueryId = query_id;
				}
				else if (method == "register_function_key_changed")
				{
					_registerFunctionKeyQueryId = query_id;
				}
				else
				{
					return false;
				}
				return true;
			}
			catch{
				return false;
			}
		}

		private void SetDoubleClickTrayBtn(string method, JsonElement json_element, Int64 query_id)
		{
			// btn_switch must be a JSON integer, otherwise this throws and the handler returns
			// false. The value is stored without any range check.
			int btn_status = json_element.GetProperty("btn_switch").GetInt32();
			LocalSettingsHelper.DoubleClickActiveWindow = btn_status;
		}

		private void GetDoubleClickTrayBtn(string method, Int64 query_id)
		{
			bool btn_status = (LocalSettingsHelper.DoubleClickActiveWindow == ButtonStatus.Open);
            JsSetPageManage.PostButtonStatusResponse(method, btn_status, query_id);
		}

		private void SetExitWarnBtn(string method, JsonElement json_element, Int64 query_id)
		{
			int btn_status = json_element.GetProperty("btn_switch").GetInt32();
			LocalSettingsHelper.ExitApplicationNoticeWindow = btn_status;
			// The close-notify checkbox is the inverse of the setting: it is checked whenever the
			// stored value is anything other than ButtonStatus.Open.
			CloseNotifyViewModel.GetInstance().IsChecked = btn_status != ButtonStatus.Open;
		}

		private void GetExitWarnBtn(string method, Int64 query_id)
		{
			bool btn_status = (LocalSettingsHelper.ExitApplicationNoticeWindow == ButtonStatus.Open);
            JsSetPageManage.PostButtonStatusResponse(method, btn_status, query_id);
        }

        /// <summary>
        /// Tells the page which app now holds the function key, answering the registered id.
        /// </summary>
        public void ModifyRegFunctionKeyChange(string appId, string appName)
		{
			LogHelper.Info(LogConsts.AppTag, "提交应用热键更改");
			
			string params1 = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> {
				["app_id"] = appId,
				["app_name"] = appName,
			}, (System.Text.Json.JsonSerializerOptions)null);

			JsPcControlMessage pcRequestMsg = new(){
				Id = _registerFunctionKeyQueryId,
				Method = "set_function_key",
				Params = params1,
			};

			JsRequest request = new();
			if (pcRequestMsg.Params != null) {
				// After this round trip, the dictionary values are JsonElement objects, not the
				// original strings.
				request.Params = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(pcRequestMsg.Params.ToString());
			}
			request.Method = pcRequestMsg.Method;
			// Reuses the registration id, so the page matches this request to its earlier
			// register_function_key_changed call.
			JsMessage msg = new() { Id = pcRequestMsg.Id, Request = request, Persistent = true };
            UIDispathHelper.TryEnqueue(() => {
                IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
                webViewService.SendRequest(msg);
            });
		}

		public void OpenSettingFunctionKey()
		{
			LogHelper.Info(LogConsts.AppTag, "重新设置应用启动按钮");
			
			string params1 = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> {
			}, (System.Text.Json.JsonSerializerOptions)null);

			JsPcControlMessage pcRequestMsg = new() {
				Id = -1, //不能使用上一次对话过程的ID，否则web资源回调数量超过预定数量导致死循环
				Method = "open_setting_function_key_select",
				Params = params1,
			};
			JsRequest request = new();
			if (pcRequestMsg.Params != null) {
				request.Params = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(pcRequestMsg.Params.ToString());
			}
			request.Method = pcRequestMsg.Method;
			JsMessage msg = new() { Id = pcRequestMsg.Id, Request = request, Persistent = true };
            UIDispathHelper.TryEnqueue(() => { 
                IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
                webViewService.SendRequest(msg);
            });
		}

		/// <summary>
		/// Asks the page to restore the default function-key setting, using the registered id like
		/// ModifyRegFunctionKeyChange.
		/// </summary>
		public void ResumeDefaultFunctionKey()
		{
			LogHelper.Info(LogConsts.AppTag, "恢复应用启动按钮设置");

            string params1 = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object> {
            }, (System.Text.Json.JsonSerializerOptions)null);

            JsPcControlMessage pcRequestMsg = new() { 
				Id = _registerFunctionKeyQueryId, 
				Method = "resume_default_function_key",
                Params = params1
            };
			JsRequest request = new();
			if (pcRequestMsg.Params != null) {
				request.Params = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(pcRequestMsg.Params.ToString());
			}
			request.Method = pcRequestMsg.Method;
			JsMessage msg = new() { Id = pcRequestMsg.Id, Request = request, Persistent = true};
            UIDispathHelper.TryEnqueue(() => { 
                IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
                webViewService.SendRequest(msg);
            });
		}

		private static Lazy<JsSetCommon> _instance = new Lazy<JsSetCommon>(() => new JsSetCommon());
	}
}
