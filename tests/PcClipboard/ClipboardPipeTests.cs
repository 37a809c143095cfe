/*
 * Joins the control center's clipboard sync service to an IPC client over a named pipe, with one
 * Recorder standing in for both ends. The client registers it as the window service.
 * ClrClipboardSyncWrapper holds it as the native bridge UI. The connection is built once, lazily,
 * and both facts await the same task, so they share the service, the client and the recorder. Each
 * call the recorder gets becomes a string in one of two queues, one per side. The assertions take
 * the next string with a ten-second limit. Because the queues are static and shared, an entry one
 * fact leaves behind is the next one the other fact reads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcCSharpIPC;
using PcCSharpIPC.IPCDataProtocol;
using SolleRa;
using Xunit;

namespace Tests.PcClipboard
{
    /// <summary>
    /// PcControlCenter's ClipboardSyncService serving the pipe (with its PcClipboardBusinessService) and the clipboard
    /// window's end joined as 001's App joins it (App itself derives from WPF's Application, which can't load here).
    /// </summary>
    public class ClipboardPipeTests
    {
        /// <summary>The calls that reach the clipboard window, and the requests 005 hands on to the native bridge.</summary>
        private sealed class Recorder : IPcClipboardUIService, ClrClipboardSyncWrapperUI
        {
            /// <summary>
            /// Filled by the public members: the calls the service makes to the window over the
            /// pipe.
            /// </summary>
            public readonly BlockingCollection<string> Window = new();
            public readonly BlockingCollection<string> Bridge = new();

            public void OnShowClipboardWindow() => Window.Add("ShowWindow");
            /// <summary>
            /// The first item's thumbnail is read at index 1, so the fact's input puts the text
            /// entry second and this string carries its type and text.
            /// </summary>
            public void OnThumbnailDataList(List<ThumbnailData> list) => Window.Add($"List {list.Count}" + (list.Count == 0 ? "" :
                $" {list[0].SeqId} {list[0].DeviceId} {list[0].DeviceName} {list[0].Type} {list[0].Source} {list[0].ThumbnailDataList[1].DataType} {list[0].ThumbnailDataList[1].TransferData}"));
            public void OnPasting() => Window.Add("Pasting");
            public void OnCloseSyncDialog() => Window.Add("CloseDialog");
            public void OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorType err_type) => Window.Add($"Result {seq_id} {device_id} {err_type}");
            public void OnVisibleChanged(bool visible) => Window.Add($"Visible {visible}");

            /// <summary>
            /// Explicit implementation: the bridge's result uses the wrapper enum and lands in
            /// Bridge, apart from the window's result above.
            /// </summary>
            void ClrClipboardSyncWrapperUI.OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorTypeWrapper err_type) => Bridge.Add($"Result {seq_id} {device_id} {err_type}");
            /// <summary>
            /// The other bridge members do nothing, so their calls never show up in either queue.
            /// </summary>
            void ClrClipboardSyncWrapperUI.OnCloseClipboardSyncDialog(PopUpDialogTypeWrapper type) { }
            void ClrClipboardSyncWrapperUI.OnPopUpClipboardSyncDialog(PopUpDialogTypeWrapper type, string device_name, ClipboardSyncDataSourceWrapper source, bool text_show) { }
            void ClrClipboardSyncWrapperUI.OnTransferProgress(ulong total_len, ulong transferred_len, bool text_show) { }
            void ClrClipboardSyncWrapperUI.OnThumbnailDataList(List<ThumbnailDataToUIWrapper> list) { }
            void ClrClipboardSyncWrapperUI.OnShowClipboardWindow() { }

            /// <summary>
            /// An absent call yields "timeout" instead of blocking, so the Equal fails with
            /// readable text.
            /// </summary>
            public static string Next(BlockingCollection<string> calls) => calls.TryTake(out var call, TimeSpan.FromSeconds(10)) ? call : "timeout";
        }

        private static readonly Recorder recorder = new();
        /// <summary>
        /// Lazy with a factory defaults to thread-safe single execution, so the pipe server and
        /// client are set up once even if both facts start together.
        /// </summary>
        private static readonly Lazy<Task<(ClrClipboardSyncWrapperUI Service, IPcClipboardBusinessService Business)>> started = new(StartAsync);

        /// <summary>
        /// Order: the recorder joins the wrapper, the service is resolved and renamed, Init runs,
        /// and the client connects to the same name. Then the wait lasts until the service holds
        /// the window proxy.
        /// </summary>
        private static async Task<(ClrClipboardSyncWrapperUI, IPcClipboardBusinessService)> StartAsync()
        {
            // registered before 005's service: its answer to a failed paste is a toast, whose texts are WinRT resources
            ClrClipboardSyncWrapper.GetInstance().AddUI(recorder);
            var service = IocHelper.Services.GetService<IClipboardSyncService>();
            // the pipe is named after the session; a test run takes a name of its own
            var pipeName = $"clipboard-ipc-pipe-test-{Guid.NewGuid():N}";
            // Set through reflection before Init, and the client connects under this name.
            service.GetType().GetField("pipeName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, pipeName);
            service.Init();

            var client = new IPCClient();
            // The client offers the recorder as the window service before connecting, so the
            // service can call it once the link is up.
            client.RegisterService<IPcClipboardUIService>(recorder);
            var business = client.GetService<IPcClipboardBusinessService>();
            await client.ConnectAsync(pipeName).WaitAsync(TimeSpan.FromSeconds(10));
            // The client's connect finishing doesn't show that the service has bound its window
            // proxy; without this wait the first window call could come before it.
            Assert.True(SpinWait.SpinUntil(() => service.PcClipboardUIService != null, TimeSpan.FromSeconds(10)));
            // The service is handed back as the bridge's UI interface so the facts can call it as
            // the bridge would.
            return ((ClrClipboardSyncWrapperUI)service, business);
        }

        [Fact]
        public async Task PasteFromTheWindowReachesTheBridgeAndTheHistoryComesBack()
        {
            var (_, business) = await started.Value;

            // Paste of seq 7 from dev-1 goes through the client's proxy to the service and on to
            // the bridge, which answers FILE_NOT_FOUND; the recorder's bridge side records that
            // result.
            business.HandleStartPaste(7, "dev-1", false);
            Assert.Equal("Result 7 dev-1 CLIPBOARD_SYNC_ERR_FILE_NOT_FOUND", Recorder.Next(recorder.Bridge));

            // With nothing copied, asking for the list sends an empty list to the window, recorded
            // as "List 0".
            business.HandleShowClipboardList(true);
            Assert.Equal("List 0", Recorder.Next(recorder.Window));
        }

        [Fact]
        public async Task BridgeCallbacksReachTheWindowConverted()
        {
            var (service, _) = await started.Value;

            // Wrapper fields become window fields: seq_id 9 becomes SeqId, and so on. The second
            // thumbnail (TextData, "hello") is the one the recorder prints.
            service.OnThumbnailDataList(new List<ThumbnailDataToUIWrapper>
            {
                new ThumbnailDataToUIWrapper
                {
                    seq_id = 9, device_id = "dev-2", device_name = "Redmi", type = ClipboardSyncDataSource.MobilPhone, source = CopySource.Remote,
                    thumbnail_data =
                    {
                        new ClipboardThumbnailDataWrapper { data_type = ThumbnailDataType.ImageData, transferData = "AAAA" },
                        new ClipboardThumbnailDataWrapper { data_type = ThumbnailDataType.TextData, transferData = "hello" },
                    }
                }
            });
            Assert.Equal("List 1 9 dev-2 Redmi MobilPhone Remote TextData hello", Recorder.Next(recorder.Window));

            // a close with no transfer toast open is dropped; the window hears only the result after it
            service.OnCloseClipboardSyncDialog(PopUpDialogTypeWrapper.POP_UP_DIALOG_TYPE_COPY_TO_LOCAL);
            service.OnClipboardSyncRequestResult(9, "dev-2", ClipboradSyncErrorTypeWrapper.CLIPBOARD_SYNC_ERR_SUCCESS);
            // The bridge's SUCCESS arrives at the window under the window enum with the same name.
            Assert.Equal("Result 9 dev-2 CLIPBOARD_SYNC_ERR_SUCCESS", Recorder.Next(recorder.Window));
        }
    }
}
