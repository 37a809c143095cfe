/*
 * Gathers the main program's startup and second-launch plumbing: service and tray setup, file
 * logging, command-line parsing and the actions it triggers, and handing work from a second launch
 * to the running one. A second launch reads file paths from a named memory mapping, or takes a
 * pin-app argument, and passes the text by WM_COPYDATA to the running instance's main window,
 * where HandleCopyData unpacks it. ProcessCommandLine stores the parsed options in the shared Args
 * field, and ProcessCommandLineAfterStartup reads them later, so the first must run before the
 * second. Charging-protect requests and intents are built as JSON and pushed through the web view
 * service.
 */
using CommandLine;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Automation;
using Microsoft.Win32;
using SolleRa;
using SolleRa.CommonSpace;
using SolleRa.event_track_wrapper;
using PcControlCenter;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Services.UI.IxveLin;
using PcManagerSharedLib;
using SvrCModuleClrWrapper;
using System.Diagnostics;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.InteropServices;
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using MivoLia.PopWindows;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.WebView;
using MivoLia.WebView.Setting;
using static PcManagerSharedLib.GlobalHelper;
using static SubtitleTranscriptor.Utils.SubtitleBusinessMessage;

namespace MivoLia.Helper
{
    public class MainHelper
    {
        // Singleton.
        private static Lazy<MainHelper> _instance = new(() => new MainHelper());

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the instance once, on the first call, even
        /// when several threads call at the same time.
        /// </summary>
        public static MainHelper GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Sets up the share wrapper's log before its JS handler and the two UI services, then
        /// starts the device monitor; each service is looked up in App.Current.Services at call
        /// time.
        /// </summary>
        public static void Init()
        {
            MiSmartShareWrapper.GetInstance().InitLog();
            JsSmartShareHandler.GetInstance().Init();
            
            App.Current.Services.GetService<ICmmWrapperUIService>().Init();
            App.Current.Services.GetService<IApplicationSideActionService>().Init();
            // 启动OneTrack定时检测监控
            Singleton<OneTrackDeviceMonitor>.Instance.StartOneTrackWatcher();
        }

        /// <summary>
        /// Sets up the tray service and tray window first, then promotes the icon's registry entry.
        /// </summary>
        public static void InitTray()
        {
            App.Current.Services.GetService<ITrayService>().Init();
            TrayControlWrapper.GetInstance().InitTrayWindow();
            // win11托盘图标位置问题：
            //   首次安装时，应该是win11托盘隐藏状态，
            //   通过注册表设置IsPromoted=1来显示；
            EnsureTrayIconVisible();
        }

        public static void UnInitTray()
        {
            TrayControlWrapper.GetInstance().UninitTrayWindow();
        }

        /// <summary>
        /// Returns true with the text before the first NUL of the session-local ("Local\") mapping,
        /// or false with "" when no mapping of that name exists. The whole view (Capacity bytes) is
        /// read and decoded as UTF-16, so the writer has to end the text with a NUL: for example,
        /// the bytes of "C:\a", a NUL and then padding give "C:\a".
        /// </summary>
        public static bool GetLanviRaFileMapping(out string files)
        {
            MemoryMappedFile mmf = null;
            try
            {
                mmf = MemoryMappedFile.OpenExisting("Local\\LanviRaFileMappingObject");
                using (MemoryMappedViewAccessor accessor = mmf.CreateViewAccessor(0, 0, MemoryMappedFileAccess.Read))
                {
                    Byte[] bytes = new Byte[accessor.Capacity];
                    accessor.ReadArray(0, bytes, 0, bytes.Length);
                    string strWhole = System.Text.Encoding.Unicode.GetString(bytes);
                    files = strWhole.Substring(0, strWhole.IndexOf('\0'));
                    mmf.Dispose();
                    return true;
                }
            }
            catch (FileNotFoundException)
            {
                files = "";
                return false;
            }
        }

        /// <summary>
        /// Packs strContent into a COPYDATASTRUCT and sends it with SendMessage, which returns only
        /// after the target window has handled it, so both unmanaged blocks can be freed right
        /// after the call.
        /// </summary>
        public static void SendCopyDataToWindow(nint hWnd, string strContent, int iWparam)
        {
            COPYDATASTRUCT cds;
            // StringToHGlobalAuto gives UTF-16 on Windows, so cbData counts two bytes per char
            // plus the terminator: "abc" gives 2 * (3 + 1) = 8 bytes. The receiver reads it back
            // with PtrToStringUni.
            cds.lpData = Marshal.StringToHGlobalAuto(strContent);
            cds.cbData = 2 * (strContent.Length + 1);
            cds.dwData = IntPtr.Zero;
            nint ptrCopyData = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, ptrCopyData, true);
            // XM_WM_COPYDATA = 0x004A
            PInvoke.User32.SendMessage(hWnd, (PInvoke.User32.WindowMessage)0x004A, (nint)iWparam, ptrCopyData);

            // The error code is only logged; the method reports nothing to its caller either way.
            int error = Marshal.GetLastWin32Error();
            LogHelper.Debug(LogConsts.AppTag,$"SendCopyDataToWindow, error: {error}", "SendCopyDataToWindow");
            Marshal.FreeHGlobal(ptrCopyData);
            Marshal.FreeHGlobal(cds.lpData);
        }

        // WPARAM ids of WM_COPYDATA a second start sends to the running program's main window
        // (after the search window's 2 to 7).
        public static readonly int kCopyDataLanviRaFilesMsgID = 8;
        public static readonly int kCopyDataRunPinAppMsgID = 9;

        /// <summary>
        /// A second start from the file menu hands the files to the running program.
        /// </summary>
        public static void SendLanviRaFilesCopyData(string files)
        {
            SendCopyDataToMainWindow(files, kCopyDataLanviRaFilesMsgID);
        }

        /// <summary>
        /// A second start with --pin_app_info hands the pinned app to the running program.
        /// </summary>
        public static void SendRunPinAppCopyData(string pinAppInfo)
        {
            SendCopyDataToMainWindow(pinAppInfo, kCopyDataRunPinAppMsgID);
        }

        /// <summary>
        /// Sent to the running instance's windows of the main window's title (its pop-ups share the
        /// title and leave these ids alone); windows of other programs are not asked.
        /// </summary>
        private static void SendCopyDataToMainWindow(string content, int msgId)
        {
            using Process current = Process.GetCurrentProcess();
            // A process counts as the running instance only if it has the same executable name, a
            // different id and the same session. Their ids are copied into a set so the Process
            // objects can be disposed at once.
            var instances = Process.GetProcessesByName(current.ProcessName);
            var runningIds = instances.Where(p => p.Id != current.Id && p.SessionId == current.SessionId).Select(p => p.Id).ToHashSet();
            Array.ForEach(instances, p => p.Dispose());
            string title = ResourcesHelper.MainResources("AppProductName");
            bool sent = false;
            // FindWindowEx with a zero parent and a null class walks the top-level windows whose
            // title equals the product name, and each call resumes after the previous hWnd. Every
            // match owned by one of those ids gets the message, so more than one window can
            // receive it.
            for (nint hWnd = PInvoke.User32.FindWindowEx(0, 0, null, title); hWnd != 0; hWnd = PInvoke.User32.FindWindowEx(0, hWnd, null, title))
            {
                PInvoke.User32.GetWindowThreadProcessId(hWnd, out int pid);
                if (runningIds.Contains(pid))
                {
                    SendCopyDataToWindow(hWnd, content, msgId);
                    sent = true;
                }
            }
            if (!sent)
            {
                LogHelper.Error(LogConsts.AppTag, $"SendCopyDataToMainWindow, no main window, id: {msgId}");
            }
        }

        /// <summary>
        /// The running program's side of the two messages above; false for any other id.
        /// </summary>
        public static bool HandleCopyData(nuint msgId, nint lParam)
        {
            // Any other id returns false before lParam is touched.
            if ((int)msgId != kCopyDataLanviRaFilesMsgID && (int)msgId != kCopyDataRunPinAppMsgID)
            {
                return false;
            }
            // lParam points at the COPYDATASTRUCT that SendCopyDataToWindow built. lpData is read
            // as a NUL-terminated UTF-16 string, which is why the sender counts the terminator in
            // cbData.
            COPYDATASTRUCT cds = Marshal.PtrToStructure<COPYDATASTRUCT>(lParam);
            string content = Marshal.PtrToStringUni(cds.lpData);
            LogHelper.Info(LogConsts.AppTag, $"HandleCopyData, id: {msgId}, content: {content}");
            if ((int)msgId == kCopyDataLanviRaFilesMsgID)
            {
                // the files of the mapping, one path a line: shown in 005's send-from-menu window
                string[] files = content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // Example: content "C:\Docs\" then a line break then "C:\x.txt" splits into 2
                // paths; the first loses its trailing backslash and gives the name "Docs", and the
                // folder flag is whether C:\Docs exists as a directory. With no paths, or when the
                // service is not LanviRaUICLRWrapper, nothing is shown, but the message is still
                // reported as handled.
                if (files.Length > 0 && IocHelper.Services.GetService<ILanviRaUIService>() is LanviRaUICLRWrapper lanviRaUI)
                {
                    lanviRaUI.OnShowFromMenuWindow(Path.GetFileName(files[0].TrimEnd('\\')), (uint)files.Length, Directory.Exists(files[0]));
                }
            }
            else
            {
                // as a pin launch does: ask whether to run the program
                IocHelper.Services.GetService<IMirrorServices>()?.ShowRunPcManagerToast();
            }
            return true;
        }

        /// <summary>
        /// Ends this session's helper processes of the given name (e.g. the search window) on exit.
        /// </summary>
        public static void CloseBratelixAttachedProcess(string processName)
        {
            // Only processes in this session are killed, so copies under other sessions keep
            // running. If Kill throws for one process, the error is logged and the loop goes on to
            // the next.
            int sessionId = Process.GetCurrentProcess().SessionId;
            foreach (var process in Process.GetProcessesByName(processName))
            {
                using (process)
                {
                    try
                    {
                        if (process.SessionId == sessionId)
                        {
                            process.Kill();
                            LogHelper.Info(LogConsts.AppTag, $"CloseBratelixAttachedProcess, killed: {processName}");
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(LogConsts.AppTag, $"CloseBratelixAttachedProcess, {processName}: {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// Sends Debug through Fatal to one file under the common application data folder, rolling
        /// it over above 2 MB and keeping up to 10 archives. LogHelper.Init gets the logger only
        /// after the configuration is set. Any exception is swallowed, and then LogHelper.Init is
        /// never reached.
        /// </summary>
        public static void InitLogger()
        {
            // 配置LibPcManager日志
            //   生成配置
            try
            {
                // 创建日志配置
                var config = new NLog.Config.LoggingConfiguration();
                // 为我们的项目配置创建新的文件目录
                // "yyyyMMdd_HHmmss" 文件名，暂时没必要用到
                string strLogDatetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                string strLogParentDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                    @"\MI\MivoLia\Log";
                if (!Directory.Exists(strLogParentDir))
                    Directory.CreateDirectory(strLogParentDir);
                // 创建目标 - 写入文件
                var logfile = new NLog.Targets.FileTarget("logfile")
                {
                    Layout = NLog.Layouts.Layout.FromString("${longdate} [${threadid}] ${level:uppercase=true} ${message} ${exception:format=tostring}"),
                    FileName = strLogParentDir + "\\MivoLia_Log.txt",
                    AutoFlush = true,
                    MaxArchiveFiles = 10,
                    ArchiveAboveSize = 2 * 1024 * 1024,  // 2MB
                    ConcurrentWrites = true,
                };
                // 添加规则，将日志记录到文件目标
                config.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, logfile);
                // 应用配置
                NLog.LogManager.Configuration = config;

                LogHelper.Init(NLog.LogManager.GetCurrentClassLogger());
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Leaves args untouched and returns true when no token starts with "-", so the caller's
        /// defaults stay. Returns false and leaves args unchanged on an exception.
        /// </summary>
        private bool ParseCommandLineToArgs(string[] cmdLine, ref CommandArgs args)
        {
            try
            {
                List<string> argsList = cmdLine.ToList();
                int argIndex = argsList.FindIndex((string s) =>
                {
                    return s.StartsWith("-");
                });
                if (argIndex < 0)
                    return true;
                // Results go into a fresh CommandArgs that replaces args as a whole, so options
                // not given fall back to its defaults, not to args' earlier values. If parsing
                // fails, WithParsed does not run and args still becomes this empty CommandArgs.
                CommandArgs tempArgs = new CommandArgs();
                Parser.Default.ParseArguments<Options>(cmdLine)
                .WithParsed<Options>(o =>
                    {
                        // The two int options count as set for any non-zero value: 2 gives true
                        // and 0 gives false.
                        tempArgs.IsFromDropMenu = (o.IsFromDropMenu != 0);
                        tempArgs.IsAutoRun = (o.IsAutoRun != 0);
                        tempArgs.IsScanDriver = (o.IsScanDriver == true);
                        tempArgs.IsOpenControlCenter = o.IsOpenControlCenter;
                        tempArgs.IsReserveChargingProtectOff = o.IsReserveChargingProtectOff;
                        tempArgs.IsResetFunctionKey = o.IsResetFunctionKey;
                        tempArgs.IsResumeDefaultFunctionKey = o.IsResumeDefaultFunctionKey;
                        tempArgs.PinAppInfo = o.PinAppInfo;
                        tempArgs.PageIntent = o.PageIntent;
                        tempArgs.IsActionChanged = o.IsActionChanged;
                        tempArgs.IsOpenChargingProtect = o.IsOpenChargingProtect;
                    }); ;
                args = tempArgs;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, $"ParseCommandLine, exception: {ex.Message}", "ParseCommandLineToArgs");
            }
            return false;
        }

        /// <summary>
        /// Acts on the options of a later activation. The page intent and the feedback call are
        /// passed on unconditionally, and a driver scan runs at once if asked for. After that, only
        /// the first match among control center, reset key, resume key and charging protect is
        /// acted on; with none of them, the startup window is shown.
        /// </summary>
        public void ProcessActivateCommandLine(string[] argArray)
        {
            LogHelper.Debug(LogConsts.AppTag, $"ProcessActivateCommandLine, args: {argArray}", "ProcessActivateCommandLine");
            CommandArgs cmdArgs = new CommandArgs();
            // The bool result is ignored; on an exception, cmdArgs keeps the defaults made just
            // above.
            ParseCommandLineToArgs(argArray, ref cmdArgs);

            App.Current.Services.GetService<ICmmWrapperUIService>().HandleCMD(cmdArgs.PageIntent);

            App.Current.Services.GetService<ICmmWrapperUIService>().HandleFeedback();

            if (cmdArgs.IsScanDriver)
            {
                Services.WebViewService.HandleScanDriverBusiness();
            }

            var IsAgreePrivacy = PrivacyService.GetInstance().IsAgreePrivacy();
            // Without privacy consent the control-center flag is passed over, and the checks below
            // still run, ending at the startup window if nothing else matches.
            if (cmdArgs.IsOpenControlCenter && IsAgreePrivacy)
            {
                PcControlCenter.PcControlCenter.ShowMainPanel();
                return;
            }
            
            if (cmdArgs.IsResetFunctionKey)
            {
                PopWindow.GetInstance().ShowAppStartFailedWindow();
                return;
            }
            if (cmdArgs.IsResumeDefaultFunctionKey)
            {
                JsSetCommon.GetInstance().ResumeDefaultFunctionKey();
                return;
            }
            
            if (cmdArgs.IsOpenChargingProtect)
            {
                // execute after init, webview init
                LogHelper.Info(LogConsts.AppTag, "cmdArgs IsOpenChargingProtect start");
                OpenChargingProtect(37);
                LogHelper.Info(LogConsts.AppTag, "cmdArgs IsOpenChargingProtect end");
                return;
            }

            App.Current.StartupWindow?.ShowActivated(true, IsAgreePrivacy);
        }

        public CommandArgs Args;
        /// <summary>
        /// Parses into the shared Args field. Unlike the activation path, a scan request only sets
        /// WebViewService.ScanDriver, and the control-center and reset-key flags are left for
        /// ProcessCommandLineAfterStartup.
        /// </summary>
        public void ProcessCommandLine(string[] cmdArgs)
        {
            LogHelper.Debug(LogConsts.AppTag, $"ProcessCommandLine, args: {string.Join("#", cmdArgs)}", "ProcessCommandLine");
            
            // When no token starts with "-", Args keeps whatever it held before.
            ParseCommandLineToArgs(cmdArgs, ref Args);

            App.Current.Services.GetService<ICmmWrapperUIService>().HandleCMD(Args.PageIntent);

            if (Args.IsScanDriver)
            {
                Services.WebViewService.ScanDriver = true;
            }

            // With this flag the process sends mode 0 and then kills itself, so nothing below
            // runs. The module is created first, and Thread.Sleep blocks the calling thread for
            // one second before the request and one second after it.
            if (Args.IsReserveChargingProtectOff)
            {
                ModuleController.GetInstance().CreateSvrCModule(OneTrackWrapper.GetInstance().GetTrackManager());
                Thread.Sleep(1000);
                ResetChargingProtect(0);
                Thread.Sleep(1000);
                LogHelper.Info(LogConsts.AppTag, "ResetChargingProtect, return.");
                Process.GetCurrentProcess().Kill();
            }

            // Same pattern: handle the action change, block for 500 ms, then end the process.
            if (Args.IsActionChanged)
            {
                App.Current.Services.GetService<IApplicationSideActionService>().HandleActionChanged();
                Task.Delay(500).Wait();
                Process.GetCurrentProcess().Kill();
            }
            
            // 挽回掉电模式
            if (Args.IsOpenChargingProtect)
            {
                LogHelper.Info(LogConsts.AppTag, "IsOpenChargingProtect start");
                
                // The request runs on a pool thread 8000 ms later with mode 1, while this method
                // returns at once and the process keeps running.
                Task.Run(async () =>
                {
                    await Task.Delay(8000);
                    ResetChargingProtect(1);
                    LogHelper.Info(LogConsts.AppTag, $"ResetChargingProtect send 1");
                });

                LogHelper.Info(LogConsts.AppTag, "IsOpenChargingProtect end");
                return;
            }
        }

        /// <summary>
        /// Both branches start their work on Task.Run and return without waiting, so a failure
        /// there never reaches the caller. The search executable is started with --activate_service
        /// only if the file exists; otherwise nothing is launched.
        /// </summary>
        public static void LaunchAISearchOrXiaoaiAsync()
        {
            var type = GlobalHelper.GetCurBratelixSearchType();
            LogHelper.Info(LogConsts.AppTag, $"LaunchAISearchOrXiaoaiAsync, type: {type}");
            if(BratelixSearchType.SBratelixSearchXiaoai == type)
            {
                Task.Run(() =>
                {
                    IocHelper.Services?.GetService<IAppCallService>()?.OpenXiaoaiApp("--coldboot", true);
                });
            } 
            else
            {
                // Plain concatenation relies on BaseDirectory ending with a backslash; for
                // example, "C:\App\" gives "C:\App\Search\BratelixAISearch.exe".
                var appPath = AppDomain.CurrentDomain.BaseDirectory + @"Search\BratelixAISearch.exe";
                if (File.Exists(appPath))
                {
                    // waiting: two process start: rootView.Start ==> "waterbear startupTaskId=Window"
                    Task.Run(() =>
                    {
                        Process proc = Process.Start(new ProcessStartInfo
                        {
                            FileName = appPath,
                            UseShellExecute = true,
                            Arguments = "--activate_service",
                        });
                        // With UseShellExecute, Process.Start can return null, hence proc?.Id.
                        LogHelper.Info(LogConsts.AppTag, $"LaunchAISearchAsync, id: {proc?.Id}");
                    });
                }
            }
        }

        /// <summary>
        /// Acts on the Args stored by ProcessCommandLine. Unlike ProcessActivateCommandLine, the
        /// control panel opens without a privacy check, both flags can act in one call, and
        /// LaunchAISearchOrXiaoaiAsync runs in every case.
        /// </summary>
        public void ProcessCommandLineAfterStartup()
        {
            if (Args.IsOpenControlCenter)
            {
                PcControlCenter.PcControlCenter.ShowMainPanel();
            }
            if (Args.IsResetFunctionKey)
            {
                PopWindow.GetInstance().ShowAppStartFailedWindow();
            }

            LaunchAISearchOrXiaoaiAsync();
        }

        /// <summary>
        /// Returns true only when a matching entry was promoted. It returns false early when
        /// LocalSettingsHelper.TrayPath already equals the current ExePath (a case-sensitive
        /// compare), so once an entry has been promoted for this path, later calls skip the
        /// registry scan.
        /// </summary>
        private static bool EnsureTrayIconVisible()
        {
            // result
            bool result = false;
            // Win11托盘图标显隐问题
            try
            {
                // 优化: 增大执行效率，避免依次轮询各key。托盘Path有变化时，才去修改注册表
                if (string.Compare(LocalSettingsHelper.TrayPath, GlobalHelper.GetInstance().ExePath) == 0)
                {
                    LogHelper.Debug(LogConsts.AppTag, $"EnsureTrayIconVisible, return.");
                    return result;
                }
                // 替换win10的(可改registry.GetValue("LastIconStreamCache").ArrayToString，进行*exe检索)
                RegistryKey settingsRoot = Registry.CurrentUser.OpenSubKey("Control Panel\\NotifyIconSettings", true);
                if (settingsRoot != null)
                {
                    foreach (string keyPath in settingsRoot.GetSubKeyNames())
                    {
                        RegistryKey r = settingsRoot.OpenSubKey(keyPath, true);
                        string exePath = r?.GetValue("ExecutablePath") as string;
                        if (exePath != null)
                        {
                            // ExecutablePath may start with a folder id in braces: for
                            // "{X}\App\Main.exe" the part after the last '}' is "\App\Main.exe",
                            // which must be a suffix of ExePath. With no '}', LastIndexOf gives -1
                            // and the whole path is used.
                            string exe = exePath.Substring(exePath.LastIndexOf("}") + 1);
                            if (GlobalHelper.GetInstance().ExePath.EndsWith(exe))
                            {
                                // Only the first matching subkey is changed, and TrayPath is saved
                                // only together with that write, so a run that finds no entry
                                // scans again next time.
                                r.SetValue("IsPromoted", 1);
                                LocalSettingsHelper.TrayPath = GlobalHelper.GetInstance().ExePath;
                                result = true;
                                // 优化，找到结束， 且修改注册表后，写入本地
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, $"EnsureTrayIconVisible, exception: {ex.Message}", "EnsureTrayIconVisible");
            }
            return result;
        }
        /// <summary>
        /// Fields are in the same order as the Win32 COPYDATASTRUCT, so StructureToPtr and
        /// PtrToStructure map it directly. The default sequential layout pads before lpData on
        /// 64-bit.
        /// </summary>
        struct COPYDATASTRUCT
        {
            public nint dwData;   // pointer 64 or 32
            public int cbData;    // unsigned 32;
            public nint lpData;   // pointer
        }

        // 恢复/开启充电保护: mode 0：reset;  1: resume;
        public void ResetChargingProtect(int mode)
        {
            LogHelper.Info(LogConsts.AppTag, $"恢复/开启充电保护: {mode}");
            
            var paramObj = new Dictionary<string, object>();
            paramObj["mode"] = mode;
            string jsonObj = System.Text.Json.JsonSerializer.Serialize(paramObj);
            //如果windows不关闭，-1，会保存数据，否则就没必要放进去了
            JsPcControlMessage data = new JsPcControlMessage()
            {
                Id = -1,
                Method = "set_charging_protect",
                Params = jsonObj
            };
            JsRequest request = new JsRequest();
            if (data.Params != null)
            {
                // The params go to JSON and back, so after Deserialize into Dictionary<string,
                // object> the "mode" value is a JsonElement number, not an int.
                request.Params = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object>>(data.Params.ToString());
            }
            request.Method = data.Method;

            JsMessage message = new JsMessage()
            {
                Id = data.Id,
                Request = request,
                Persistent = true,
            };

            App.Current.Services.GetService<IWebViewService>().SendRequest(message);
        }
        /// <summary>
        /// Opens the HKEY_CURRENT_USER subkey for writing, creating it when missing, and lets
        /// SetValue pick the registry type from the value's type (int gives DWORD, string gives
        /// String). The key is disposed even when SetValue throws.
        /// </summary>
        public static void WriteCurUserSubKeyNameValue(string strSubkeyPath, string Name, object value)
        {
            RegistryKey settingsRoot = null;
            try
            {
                settingsRoot = Registry.CurrentUser.OpenSubKey(strSubkeyPath, true);
                if (settingsRoot == null)
                {
                    settingsRoot = Registry.CurrentUser.CreateSubKey(strSubkeyPath, true);
                }
                settingsRoot.SetValue(Name, value);
            }
            finally
            {
                settingsRoot?.Dispose();
            }
        }
        /// <summary>
        /// A missing subkey is created with defaultValue written, and defaultValue is returned. An
        /// existing subkey without the value also yields defaultValue but writes nothing. The raw
        /// value goes through Convert.ChangeType, so a stored DWORD 1 read as bool gives true, and
        /// a value that cannot be converted throws to the caller.
        /// </summary>
        public static T ReadSubKeyValueFromCurUserWithDefault<T>(string strSubkey, string key, T defaultValue)
        {
            T value = defaultValue;
            RegistryKey settingsRoot = null;
            try
            {
                settingsRoot = Registry.CurrentUser.OpenSubKey(strSubkey);
                if (settingsRoot == null)
                {
                    WriteCurUserSubKeyNameValue(strSubkey, key, defaultValue);
                }
                else
                {
                    value = (T)Convert.ChangeType(settingsRoot.GetValue(key, defaultValue), typeof(T));
                }
            }
            finally
            {
                settingsRoot?.Dispose();
            }
            return value;
        }
        
        // 发送register_intent消息
        private void OpenChargingProtect(int intent)
        {
            System.Text.Json.Nodes.JsonObject jsObj = new System.Text.Json.Nodes.JsonObject { { "intent", intent }, { "msg", "" } };
            var protectResponseContent = new JsResponseContext()
            {
                Code = 0,
                Data = jsObj,
                Message = ""
            };
            LogHelper.Debug(LogConsts.AppTag, $"OpenChargingProtect intent is {intent}");
            string strProtectResponseContent = System.Text.Json.JsonSerializer.Serialize(protectResponseContent);
            Services.WebViewService.PostResponse("register_intent", strProtectResponseContent, -1);
        }
    }
}
