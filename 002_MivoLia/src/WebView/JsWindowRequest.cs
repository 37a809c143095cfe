/*
 * Handles window-related requests from the web page by method name, and keeps the ids of register_
 * requests so later native pushes can answer them. The window's active state lives in
 * _isWindowActived; other code sets it through SetWindowActived, and PostWebWindowActiveStatus
 * reports it. RegisterCloseClientWindow pushes is_closing to the id stored by
 * register_close_client_window. Request params are turned into a JsonElement before dispatch, and
 * one shared instance comes from GetInstance.
 */
using PcControlCenter.Models.ToastModels;
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Windowing;
using PcControlCenter.Helper;
using PcControlCenter.Models;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using PcManagerSharedLib;
using MivoLia.Services;
using MivoLia.Services.Interfaces;

namespace MivoLia.WebView
{
	public class JsWindowRequest
	{
		public static JsWindowRequest GetInstance() {
			return _instance.Value;
		}

		/// <summary>
		/// 处理JS请求
		/// </summary>
		/// <param name="msg"></param>
		public bool Execute(JsMessage msg)
		{
			try
			{
				string method_name = msg.Request.Method;
				long query_id = msg.Id;
				// Params are serialized and re-parsed so branches can read typed properties. Any
				// failure here makes every method, including unknown ones, return false.
				JsonElement json_element = JsonDocument.Parse(JsonSerializer.Serialize(msg.Request.Params)).RootElement;

				if(method_name == "register_window_active_change")
				{
					_registerWindowActiveChangeQueryId = query_id;
				}
				else if(method_name == "get_window_active_status")
				{
					// Replies at once, on the calling thread, with the current active flag.
					PostWebWindowActiveStatus(method_name, query_id);
				}
				else if(method_name == "register_close_client_window")
				{

                    _registerCloseClientWindowQueryId = query_id;
				}
				else if (method_name == "close_client_window")
				{
					// If the is_closed property is missing or not a boolean, this throws and
					// Execute returns false.
					CloseClientWindow(json_element);
				}
				else if (method_name == "set_window_active")
				{
					bool isAgreePrivacy = PrivacyService.GetInstance().IsAgreePrivacy();
					// Passes the privacy-consent state along when showing the window. If there is
					// no startup window, the call is skipped.
					App.Current.StartupWindow?.ShowActivated(true, isAgreePrivacy);
				}
				else if (method_name == "install_driver")
				{
					// Only the hardware id "BIOS" gets extra handling: after 10 seconds a
					// background task asks the UI dispatcher to minimize the main window. If
					// hardware_id is missing, this throws and Execute returns false.
					if (json_element.GetProperty("hardware_id").GetString() == "BIOS")
					{
						LogHelper.Debug(LogConsts.AppTag, "BIOS Install start");
						Task.Run(async () =>
						{
							await Task.Delay(10000);
							UIDispathHelper.TryEnqueue(() =>
							{
								(App.Current!.StartupWindow!.AppWindow.Presenter as OverlappedPresenter).Minimize();
							});
							LogHelper.Debug(LogConsts.AppTag, "BIOS Install force minimized");
						});
					}
					// This branch always reports the request as unhandled, even for BIOS.
					return false;
				}
                else if (method_name == "register_is_scan_driver")
                {
                    _registerIsScanDriverQueryId = query_id;
                    // Sends the current scan flag right away, so the page does not have to wait
                    // for the next change.
                    AutoUpdateDriversModel.GetInstance().PostRegisterScanDriverToWeb(GlobalHelper.IsScanDriver); // 注册时、立刻上传状态
                }
                else
                {
					return false;
				}
				return true;
			}
			catch (Exception) {
				return false;
			}
		}

		public Int64 GetRegisterWindowActiveChangeQueryId()
		{
			return _registerWindowActiveChangeQueryId;
		}

		private Int64 _registerWindowActiveChangeQueryId = -1;

        private Int64 _registerCloseClientWindowQueryId = -1;

        private Int64 _registerIsScanDriverQueryId = -1;

        public void SetWindowActived(bool active) {
			_isWindowActived = active;
		}

		public bool GetWindowActived()
		{
			return _isWindowActived;
		}

		/// <summary>
		/// Sends {"active": flag} with Code 0 to the given method and id. Unlike the smart-share
		/// handler, this posts directly instead of through the UI dispatcher.
		/// </summary>
		public void PostWebWindowActiveStatus(string method, Int64 query_id)
		{
			IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
			JsonObject result = new()
			{
				["active"] = _isWindowActived
			};

			JsResponseContext respMsg = new()
			{
				Code = 0,
				Data = result,
				Message = "",
			};

			string response = JsonSerializer.Serialize(respMsg, (JsonSerializerOptions)null);
			WebViewService.PostResponse(method, response, query_id);
		}

		/// <summary>
		/// Pushes is_closing true to the registered id, which is still -1 if the page never sent
		/// register_close_client_window.
		/// </summary>
		public void RegisterCloseClientWindow()
		{
			IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
			JsonObject result = new()
			{
				["is_closing"] = true,
			}; 

			JsResponseContext respMsg = new()
			{
				Code = 0,
				Data = result,
				Message = "",
			};

			string response = JsonSerializer.Serialize(respMsg, (JsonSerializerOptions)null);
			WebViewService.PostResponse("register_close_client_window", response, _registerCloseClientWindowQueryId);
		}

		public void CloseClientWindow(JsonElement json_element)
		{
			bool closewindow = json_element.GetProperty("is_closed").GetBoolean();
			LogHelper.Debug(LogConsts.AppTag, $"JsWindowRequest is_closed : {closewindow}");
            // Closes only when is_closed is true; false is just logged.
            if (closewindow == true)
			{
				App.Current.StartupWindow.Close();
			}
		}

		public Int64 GetRegisterIsScanDriverQueryId()
		{
			return _registerIsScanDriverQueryId;
		}


		private bool _isWindowActived = false;

		private static Lazy<JsWindowRequest> _instance = new Lazy<JsWindowRequest>(() => new JsWindowRequest());
	}
}
