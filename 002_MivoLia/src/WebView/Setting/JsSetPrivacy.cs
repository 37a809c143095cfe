/*
 * Handles privacy requests from the settings page. HandlPrivacyBussiness matches the method name
 * and records the request's query id in a public static field. It then either answers at once with
 * the current agreement state or opens a privacy window through PrivacyService or
 * PrivacyController. PostAgreeDateToWeb and GetPrivacyAgree build replies in the same Code 0
 * envelope that JsSetPageManage uses, with 1 for agreed and 0 otherwise. ShowPrivacyWindowsAsync
 * fills and shows the shared privacy ContentDialog held in GlobalHelper.
 */
using System.Text.Json;
using PcManagerSharedLib;
using MivoLia.ViewModels;
using System.Text.Json.Nodes;
using PrivacyClrWrapper;
using System;
using Microsoft.UI.Xaml;
using MivoLia.Services;

namespace MivoLia.WebView.Setting
{
    internal class JsSetPrivacy
    {
        private static Lazy<JsSetPrivacy> _instance =
            new Lazy<JsSetPrivacy>(() =>
            {
                return new();
            });

        public static JsSetPrivacy GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Each id field keeps the query id of the latest request of its kind and starts at -1. The
        /// fields are static, so they belong to the whole process rather than to the instance.
        /// </summary>
        public static long GetPrivacyPopId = -1;
        public static long GetPrivacyAgreeId = -1;
        public static long SetPrivacyStatusId = -1;

        public static long PopupMiservicePrivacyId = -1;
        public static long GetMiservicePrivacyAgreeId = -1;
        
        public static long RegisterPrivacyAgreeId = -1;
        public static long PopupPrivacyId = -1;

        public static nint PrivacyHwnd = nint.Zero;
        public static nint MiservicePrivacy = nint.Zero;

        /// <summary>
        /// Returns true for every listed method name, even set_privacy_status and
        /// custom_privacy_pop, which take no action and post no reply. No later handler in the
        /// chain sees those names. Exceptions, such as a missing "version" property, give false.
        /// </summary>
        public bool HandlPrivacyBussiness(string method, JsonElement json_element, long query_id)
        {
            try
            {
                if (method == "get_privacy_pop")
                {
                    GetPrivacyPop(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_privacy_agree")
                {
                    GetPrivacyAgree(method, json_element, query_id);
                    return true;
                }
                else if (method == "set_privacy_status")
                {
                    return true;
                }
                else if (method == "popup_miservice_privacy")
                {
                    // Only the id is saved and the authorization is shown; no reply is posted
                    // here.
                    PopupMiservicePrivacyId = query_id;
                    PrivacyController.ShowMiServiceAuthorization();
                    return true;
                }
                else if (method == "get_miservice_privacy_agree")
                {
                    // Saves the id, then replies at once with the current service agreement as 1
                    // or 0 under "agree".
                    GetMiservicePrivacyAgreeId = query_id;
                    var isagree = PrivacyService.GetInstance().IsAgreeMiservicePrivacy();
                    PostAgreeDateToWeb(method, isagree, query_id);
                    return true;
                }
                else if (method == "register_privacy_agree")
                {
                    RegisterPrivacyAgreeId = query_id;
                    // The id is also copied to GlobalHelper.RegisterPrivacyStatusId before the
                    // immediate reply with the current agreement state.
                    GlobalHelper.RegisterPrivacyStatusId = query_id;
                    var isagree = PrivacyService.GetInstance().IsAgreePrivacy();
                    PostAgreeDateToWeb(method, isagree, query_id);
                    return true;
                }
                else if (method == "popup_privacy")
                {
                    PopupPrivacyId = query_id;
                    // Calls PrivacyService's ShowPrivacyWindowsAsync, not the method of the same
                    // name defined in this class.
                    PrivacyService.GetInstance().ShowPrivacyWindowsAsync();
                    return true;
                }
                else if (method == "custom_privacy_pop")
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Because this is async void, the caller cannot await it or catch its exceptions. The
        /// view-model state is set from IsAgreePrivacy before the page is created and its texts are
        /// filled. XamlRoot is assigned before ShowAsync, which a WinUI 3 ContentDialog needs in
        /// order to appear. The GlobalHelper dialog is reused, so each call overwrites its content,
        /// style and background.
        /// </summary>
        public async void ShowPrivacyWindowsAsync()
        {
            if (PrivacyService.GetInstance().IsAgreePrivacy())
            {
                PrivacyViewModel.GetInstance().PrivacyState = MivoLia.ViewModels.PrivacyState.kPrivacyAgreed;
            }
            else
            {
                PrivacyViewModel.GetInstance().PrivacyState = MivoLia.ViewModels.PrivacyState.kPrivacyWithoutAgree;
            }

            var privacy_view = new MivoLia.Pages.PrivacyPage();
            PrivacyViewModel.GetInstance().SetPrivacyAgreementContent();
            PrivacyViewModel.GetInstance().SetPrivacyWithdrawContent();
            GlobalHelper.PrivacyContentDialog.XamlRoot = App.Current.StartupWindow.GetXamlRoot();
            GlobalHelper.PrivacyContentDialog.Style = Application.Current.Resources["DefaultContentDialogStyle"] as Style;
            GlobalHelper.PrivacyContentDialog.Content = privacy_view;
            // White brush with an alpha of 254 out of 255.
            Microsoft.UI.Xaml.Media.SolidColorBrush backgroundBrush
                = new(Windows.UI.Color.FromArgb(254, 255, 255, 255));
            GlobalHelper.PrivacyContentDialog.Background = backgroundBrush;

            await GlobalHelper.PrivacyContentDialog.ShowAsync();
        }

        /// <summary>
        /// Replies with {"agree": 1} when res is true and {"agree": 0} otherwise, inside the usual
        /// Code 0 envelope.
        /// </summary>
        public void PostAgreeDateToWeb(string method, bool res, long query_id)
        {
            var data = new JsonObject();
            if (res == true)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Open");
                data["agree"] = 1;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Close");
                data["agree"] = 0;
            }

            var response = new JsResponseContext()
            {
                Code = 0,
                Data = data,
                Message = "",
            };


            var responseStr = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, responseStr, query_id);
        }

        private void GetPrivacyAgree(string method, JsonElement json_element, long query_id)
        {
            GetPrivacyAgreeId = query_id;
            // GetProperty throws if "version" is absent, and GetString throws if the value is
            // neither a string nor null. In either case HandlPrivacyBussiness returns false and no
            // reply is sent.
            var privacy_ver = json_element.GetProperty("version");
            var privacy_ver_str = privacy_ver.GetString();

            bool isagree = PrivacyService.GetInstance().IsAgreePrivacy();

            var data = new JsonObject();
            if (isagree == true)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Open");
                // The reply key here is "enable" instead of "agree", still with 1 or 0.
                data["enable"] = 1;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Close");
                data["enable"] = 0;
            }

            var response = new JsResponseContext()
            {
                Code = 0,
                Data = data,
                Message = "",
            };


            var responseStr = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, responseStr, query_id);
        }

        private void GetPrivacyPop(string method, JsonElement json_element, long query_id)
        {
            // Records the id and reads the version, which throws on the same conditions as in
            // GetPrivacyAgree, and posts no reply.
            GetPrivacyPopId = query_id;
            var privacy_ver = json_element.GetProperty("version");
            var privacy_ver_str = privacy_ver.GetString();
        }
    }
}
