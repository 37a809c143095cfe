/*
 * Starts companion programs and asks the host to open system optimization. OpenSystemOptimization
 * wraps an empty parameter object in a JsPcControlMessage, nests that JSON inside a
 * CommonBusinessMessage and publishes it on the weak-reference messenger under
 * CommonBusinessMessage.MessageToke, so only recipients registered for that token act on it.
 * OpenXiaoaiApp reads an install folder from the machine registry through ReadValueWithDefault and
 * launches the agent executable in that folder. When that launch does not happen, it falls back to
 * WindowHelper. OpenSuperXiaoaiSearchBar launches a search-bar executable from a folder the caller
 * supplies, and it logs failures instead of throwing.
 */
using Microsoft.Win32;
using NativeApiWrapper;
using PcControlCenter.EventMessage;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class AppCallService : IAppCallService
    {
        void IAppCallService.OpenSystemOptimization()
        {
            // No parameters are needed, so Params carries the serialized empty dictionary, "{}".
            string json = JsonSerializer.Serialize(new Dictionary<string, object>
            {
            });

            // 构造消息体
            var msg = new JsPcControlMessage
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = "register_open_system_optimization",
                Params = json
            };

            // 序列化msg
            var comamssage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.OpenClientSystemOptimization,
                Param = JsonSerializer.Serialize(msg)
            };

            // 发送消息
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(comamssage, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// async void with no await runs synchronously; an exception from Process.Start is logged
        /// and the fallback launch still runs.
        /// </summary>
        async void IAppCallService.OpenXiaoaiApp(string args = null, bool only_super = false)
        {
            bool xaiaoai_supper = false;
            // With an empty default, Directory.Exists fails when the registry subkey or value is
            // absent, and the method goes straight to the fallback launch.
            string path = ReadValueWithDefault("InstallPath", "");

            if (Directory.Exists(path))
            {
                path += "\\XiaoaiAgent.exe";

                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = path;
                // Shell execution must be off for the edited EnvironmentVariables to reach the
                // child. The WebView2 user-data-folder variable is dropped so the child does not
                // inherit this process's value.
                info.UseShellExecute = false;
                info.EnvironmentVariables.Remove("WEBVIEW2_USER_DATA_FOLDER");

                if (args != null)
                {
                    info.Arguments = args;
                }


                try
                {
                    // A non-null Process counts as success. A null return or an exception leaves
                    // the flag false.
                    if (Process.Start(info) != null)
                    {
                        xaiaoai_supper = true;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error(GetType().Name, MethodInfo.GetCurrentMethod().Name + ", failed to launch: " + ex.Message);
                }
            }
            LogHelper.Debug(GetType().Name, $"{MethodInfo.GetCurrentMethod().Name}, copilot: {xaiaoai_supper}");

            // 强制执行通过官方打开
            if (!xaiaoai_supper && !only_super)
            {
                // The fallback runs when the direct launch did not happen, unless only_super
                // limits the call to the direct launch.
                WindowHelper.LaunchXiaoaiApp(GlobalHelper.GetInstance().PcModel);
            }
        }

        void IAppCallService.OpenSuperXiaoaiSearchBar(string installPath)
        {
            if (string.IsNullOrEmpty(installPath))
            {
                LogHelper.Error(GetType().Name, MethodInfo.GetCurrentMethod().Name + ", installPath is empty");
                return;
            }
            string exePath = Path.Combine(installPath, "BratelixAISearchBar.exe");
            if (File.Exists(exePath))
            {
                try
                {
                    // Launch errors are logged and swallowed, so callers get no signal of failure.
                    Process.Start(exePath);
                    LogHelper.Debug(GetType().Name, MethodInfo.GetCurrentMethod().Name + ", launched: " + exePath);
                }
                catch (Exception ex)
                {
                    LogHelper.Error(GetType().Name, MethodInfo.GetCurrentMethod().Name + ", failed to launch: " + ex.Message);
                }
            }
            else
            {
                LogHelper.Error(GetType().Name, MethodInfo.GetCurrentMethod().Name + ", file not found: " + exePath);
            }
        }

        /// <summary>
        /// Reads one value from a fixed subkey under HKEY_LOCAL_MACHINE and returns defaultValue
        /// when the subkey is missing. GetValue also substitutes defaultValue when the named value
        /// is absent. Convert.ChangeType then converts the stored object to T. A conversion error
        /// propagates after the finally block disposes the key.
        /// </summary>
        private static T ReadValueWithDefault<T>(string key, T defaultValue)
        {
            T result = defaultValue;
            RegistryKey registryKey = null;
            try
            {
                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\TallaNia\\Update\\Clients\\XiaoaiAgent");
                if (registryKey != null)
                {
                    result = (T)Convert.ChangeType(registryKey.GetValue(key, defaultValue), typeof(T));
                }
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Dispose();
                }
            }
            return result;
        }
    }
}
