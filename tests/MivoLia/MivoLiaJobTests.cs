using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using Bratelix.Pc.Host;
using CommunityToolkit.Mvvm.Messaging;
using Google.Protobuf;
using MivoLia.Helper;
using MivoLia.Services;
using MivoLia.Services.PcControlService;
using MivoLia.ViewModels;
using MivoLia.WebView;
using MivoLia.WebView.Setting;
using PcControlCenter.EventMessage;
using Xunit;

namespace Tests.MivoLia
{
    /// <summary>
    /// The jobs of the main program beneath its UI. What goes through App.Current, the dispatcher, the registry
    /// settings or the toast windows (WinRT, absent on Linux) is reached only up to that point.
    /// </summary>
    public class MivoLiaJobTests
    {
        private static CommandArgs Parse(params string[] argv)
        {
            var parse = typeof(MainHelper).GetMethod("ParseCommandLineToArgs", BindingFlags.NonPublic | BindingFlags.Instance)!;
            object[] call = { argv, new CommandArgs() };
            Assert.True((bool)parse.Invoke(MainHelper.GetInstance(), call)!);
            return (CommandArgs)call[1];
        }

        /// <summary>
        /// The options App.OnLaunched decides the launch on: autorun, a file-menu start, a pinned app, the page intent.
        /// </summary>
        [Fact]
        public void CommandLineGivesTheLaunchKind()
        {
            CommandArgs autorun = Parse("MivoLia.exe", "--AutoRun", "1", "--contextmenu_dropfile", "1");
            Assert.True(autorun.IsAutoRun);
            Assert.True(autorun.IsFromDropMenu);
            Assert.True(string.IsNullOrEmpty(autorun.PinAppInfo));

            CommandArgs pin = Parse("MivoLia.exe", "--pin_app_info", "app one");
            Assert.False(pin.IsAutoRun);
            Assert.Equal("app one", pin.PinAppInfo);

            Assert.Equal(5, Parse("MivoLia.exe", "-i", "5").PageIntent);
        }

        /// <summary>
        /// No option keeps the defaults (a plain start); a bad value yields no request at all.
        /// </summary>
        [Fact]
        public void CommandLineWithoutOrWithBadOptionsRequestsNothing()
        {
            Assert.Equal(-1, Parse("MivoLia.exe").PageIntent);
            CommandArgs bad = Parse("MivoLia.exe", "--AutoRun", "yes", "--open_controlcenter");
            Assert.False(bad.IsAutoRun);
            Assert.False(bad.IsOpenControlCenter);
        }

        private static JsMessage Request(string method, long id, object parameters = null) => new()
        {
            Id = id,
            Persistent = false,
            Request = new JsRequest
            {
                Method = method,
                Params = JsonSerializer.Deserialize<Dictionary<string, object>>(JsonSerializer.Serialize(parameters ?? new { }))
            }
        };

        /// <summary>
        /// A settings request is taken by the settings handlers, which keep the request's id for their later pushes;
        /// a method the settings and window handlers don't know is left to the next one (JsSmartShareHandler, whose
        /// construction starts 005's services, can't be made on Linux), and then to the module.
        /// </summary>
        [Fact]
        public void JsRequestGoesToItsHandlerWithItsId()
        {
            Assert.True(JsRequestHandler.HandleInternalRequest(Request("register_exit_warn_btn", 42)));
            Assert.Equal(42, JsSetCommon.GetInstance().GetRegisterExitWarnBtnQueryId());

            Assert.False(JsSetPageManage.GetInstance().Execute(Request("get_workLoad_mode", 43)));
            Assert.False(JsWindowRequest.GetInstance().Execute(Request("get_workLoad_mode", 43)));
        }

        /// <summary>
        /// A request without its persistence is dropped before any handler or the module: no reply comes back for it.
        /// </summary>
        [Fact]
        public void MalformedRequestIsDropped()
        {
            var service = new WebViewService();
            var answered = new List<long>();
            SvrCModuleClrWrapper.ModuleFailureEventHandler onFailure = (method, code, message, id) => { lock (answered) answered.Add(id); };
            SvrCModuleClrWrapper.ModuleController.GetInstance().OnFailureEvent += onFailure;
            try
            {
                service.HandleJsQuery(new JsQuery { Mode = QueryMode.Request, Data = new JsMessage { Id = 901, Request = new JsRequest { Method = "get_workLoad_mode" } } });
                lock (answered)
                {
                    Assert.DoesNotContain(901L, answered);
                }
            }
            finally
            {
                SvrCModuleClrWrapper.ModuleController.GetInstance().OnFailureEvent -= onFailure;
            }
        }

        internal sealed class BusinessMessages : IRecipient<CommonBusinessMessage>
        {
            public readonly List<CommonBusinessMessage> Received = new();

            public BusinessMessages() => WeakReferenceMessenger.Default.Register<CommonBusinessMessage, string>(this, CommonBusinessMessage.MessageToke);

            public void Receive(CommonBusinessMessage message)
            {
                lock (Received) Received.Add(message);
            }

            public int Count(CommonBusinessMessage.BusinessType type)
            {
                lock (Received) return Received.Count(m => m.CurBusinessType == type);
            }

            public void Unregister() => WeakReferenceMessenger.Default.Unregister<CommonBusinessMessage, string>(this, CommonBusinessMessage.MessageToke);
        }

        private static string Driver(string id, string status, bool autoRestart, params string[] sub) =>
            $"{{\"driver_name\":\"{id}\",\"hardware_id\":\"{id}\",\"driver_status\":\"{status}\",\"auto_update\":true,\"auto_restart\":{autoRestart.ToString().ToLowerInvariant()},\"sub_list\":[{string.Join(",", sub)}]}}";

        private static void Detail(params string[] drivers) => DriverService.GetInstance().HandleDriverServiceResponse("get_drivers_detail",
            $"{{\"data\":{{\"is_auto\":true,\"status\":\"abnormal\",\"driver_info\":[{string.Join(",", drivers)}]}}}}", 1, 0);

        private static void Repaired(string id, string status) => DriverService.GetInstance().HandleDriverServiceResponse("repair_driver",
            $"{{\"data\":{{\"is_auto\":true,\"driver_status\":\"{status}\",\"hardware_id\":\"{id}\"}}}}", 1, 0);

        /// <summary>
        /// An automatic scan reports its end to the page once every queued driver has its repair result; the next
        /// scan counts its own drivers only, so a driver of the last scan that never got a result doesn't hold it
        /// back. A sub-driver is queued by its own state, under an up-to-date parent.
        /// </summary>
        [Fact]
        public void DriverScanCompletesOverTwoScans()
        {
            var messages = new BusinessMessages();
            try
            {
                const CommonBusinessMessage.BusinessType done = CommonBusinessMessage.BusinessType.PostToWebScanDriverStateService;
                Detail(Driver("A", "out_of_date", false));
                Repaired("A", "downloading");
                Assert.Equal(0, messages.Count(done));

                Detail(Driver("B", "up_to_date", false, Driver("B1", "out_of_date", false)));
                Assert.Equal(0, messages.Count(done));
                Repaired("B1", "update_failed");
                Assert.Equal(1, messages.Count(done));

                Detail(Driver("C", "up_to_date", false));
                Assert.Equal(2, messages.Count(done));
            }
            finally
            {
                messages.Unregister();
            }
        }

        /// <summary>
        /// A meeting-assistant request the module could not run is answered through the module's failure event, which
        /// the main page hands on to the meeting service: the control center's wait is released and the request reads
        /// as failed. The service is made without its constructor, which resolves 005's meeting-assistant service (it
        /// subscribes to SystemEvents, absent on Linux); the reply's branch doesn't use it.
        /// </summary>
        [Fact]
        public void FailedModuleAnswerReadsAsFailedMeetingRequest()
        {
            var meeting = (MeetingService)RuntimeHelpers.GetUninitializedObject(typeof(MeetingService));
            SvrCModuleClrWrapper.ModuleFailureEventHandler onFailure = (method, code, message, id) =>
                meeting.HandleMeetingServiceResponse(method, message, id, code);
            SvrCModuleClrWrapper.ModuleController.GetInstance().OnFailureEvent += onFailure;
            try
            {
                global::PcManagerSharedLib.GlobalHelper.IsSetMicrophoneNoiseSuccess = true;
                SvrCModuleClrWrapper.ModuleController.GetInstance().Execute("{\"method\":\"set_ai_noise_canceling_mode\",\"params\":{}}",
                    global::PcManagerSharedLib.ControlCenterMethodDefine.PcControlQueryId);
                Assert.True(global::PcManagerSharedLib.GlobalHelper.WaitMicrophoneNoiseReduction.WaitOne(0));
                Assert.False(global::PcManagerSharedLib.GlobalHelper.IsSetMicrophoneNoiseSuccess);
            }
            finally
            {
                SvrCModuleClrWrapper.ModuleController.GetInstance().OnFailureEvent -= onFailure;
            }
        }

        /// <summary>
        /// The assistant's turbo action reaches the plugin host as a Command framed on its pipe.
        /// </summary>
        [Fact]
        public async Task PluginCommandGoesOverThePipe()
        {
            using var host = new NamedPipeServerStream("EEE5A3CD-797C-4795-9794-667AA868AC07", PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            PipeService.GetInstance().StartPipe();
            try
            {
                await host.WaitForConnectionAsync().WaitAsync(TimeSpan.FromSeconds(10));
                byte[] header = new byte[8];
                Task<int> read = host.ReadAtLeastAsync(header, 8).AsTask();
                for (int i = 0; i < 50 && !read.IsCompleted; i++)
                {
                    PipeService.GetInstance().HandleTurboAction();
                    await Task.WhenAny(read, Task.Delay(100));
                }
                await read.WaitAsync(TimeSpan.FromSeconds(10));
                byte[] payload = new byte[BitConverter.ToInt32(header, 4)];
                await host.ReadExactlyAsync(payload);
                Command command = Command.Parser.ParseFrom(payload);
                Assert.Equal(1, BitConverter.ToInt32(header, 0));
                Assert.Equal(Command.ActionOneofCase.XiaoaiActionRequest, command.ActionCase);
                Assert.Equal(("PluginPerfMon", 1), (command.XiaoaiActionRequest.PluginName, command.XiaoaiActionRequest.Action));
            }
            finally
            {
                PipeService.GetInstance().StopPipe();
            }
        }

        /// <summary>
        /// Rejecting the consent withdraws an agreement given before: the program then counts as not agreed (an
        /// autorun start stops at the tray). Agreeing starts 005 and the web view at once, which Linux can't.
        /// </summary>
        [Fact]
        public void RejectedConsentCountsAsNotAgreed()
        {
            PrivacyClrWrapper.PrivacyController.GetInstance().AcceptPrivacy(global::PcManagerSharedLib.GlobalHelper.MivoLiaAppId, global::PcManagerSharedLib.GlobalHelper.PrivacyVersion);
            Assert.True(PrivacyService.GetInstance().IsAgreePrivacy());
            Assert.True(PrivacyService.GetInstance().SetPrivacy(false));
            Assert.False(PrivacyService.GetInstance().IsAgreePrivacy());
        }

        /// <summary>
        /// Apps are grouped under the first letter of their names, in letter order, for the page's navigation.
        /// </summary>
        [Fact]
        public void AppsAreGroupedByFirstLetter()
        {
            var vm = AppsListViewModel.GetInstance(new List<AppModel>
            {
                new() { AppId = "1", AppName = "notes" }, new() { AppId = "2", AppName = "Calc" }, new() { AppId = "3", AppName = "Camera" },
            });
            Assert.Equal(new object[] { 'C', 'N' }, vm.AppsList.Select(g => g.Key));
            Assert.Equal(new[] { "Calc", "Camera" }, vm.AppsList[0].Cast<AppModel>().Select(a => a.AppName));
        }
    }
}
