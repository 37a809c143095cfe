using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using PcCSharpIPC;
using PcCSharpIPC.IPCDataProtocol;
using Xunit;

namespace Tests.PcClipboard
{
    /// <summary>
    /// The clipboard window's pipe as App joins it: an IPCClient registering the UI service and calling the business
    /// service through GetService; the server plays PcControlCenter.
    /// </summary>
    public class ClipboardPipeTests
    {
        private sealed class Recorder : IPcClipboardBusinessService, IPcClipboardUIService
        {
            public readonly BlockingCollection<string> Calls = new();

            public void HandleDeleteItem(int seqId, string deviceId) => Calls.Add($"Delete {seqId} {deviceId}");
            public void HandleShowClipboardList(bool open) => Calls.Add($"ShowList {open}");
            public void HandleStartCopy(int seq_id, string device_id) => Calls.Add($"Copy {seq_id} {device_id}");
            public void HandleStartPaste(int seq_id, string device_id, bool is_local_data) => Calls.Add($"Paste {seq_id} {device_id} {is_local_data}");
            public void HandleItemClick(string peerDeviceType, string dataContentType, string clickContent = null) => Calls.Add($"Click {peerDeviceType} {dataContentType} {clickContent ?? "null"}");
            public void HandlePageLeave(string pasteList) => Calls.Add($"Leave {pasteList}");
            public void HandleOpenRemoteUrl(int seq_id, string device_id) => Calls.Add($"OpenUrl {seq_id} {device_id}");
            public void HandleOpenClientSettings() => Calls.Add("Settings");
            public void OnShowClipboardWindow() => Calls.Add("ShowWindow");
            public void OnThumbnailDataList(List<ThumbnailData> list) =>
                Calls.Add($"List {list.Count} {list[0].Type} {list[0].Source} {list[0].ThumbnailDataList[1].DataType} {list[0].ThumbnailDataList[1].TransferData}");
            public void OnPasting() => Calls.Add("Pasting");
            public void OnCloseSyncDialog() => Calls.Add("CloseDialog");
            public void OnClipboardSyncRequestResult(int seq_id, string device_id, ClipboradSyncErrorType err_type) => Calls.Add($"Result {seq_id} {err_type}");
            public void OnVisibleChanged(bool visible) => Calls.Add($"Visible {visible}");

            public string Next() => Calls.TryTake(out var call, TimeSpan.FromSeconds(10)) ? call : "timeout";
        }

        [Fact]
        public async Task CallsReachTheOtherProcessBothWays()
        {
            var pipeName = $"clipboard-ipc-pipe-test-{Guid.NewGuid():N}";
            var host = new Recorder();
            var server = new IPCServer();
            IPcClipboardUIService ui = null;
            server.PipeConntected = () => ui = server.GetService<IPcClipboardUIService>();
            server.RegisterService<IPcClipboardBusinessService>(host);
            await server.StartAsync(pipeName);

            var window = new Recorder();
            var client = new IPCClient();
            client.RegisterService<IPcClipboardUIService>(window);
            var business = client.GetService<IPcClipboardBusinessService>();
            await client.ConnectAsync(pipeName);

            business.HandleStartPaste(7, "dev-1", true);
            business.HandleItemClick("手机", "文字");
            Assert.Equal("Paste 7 dev-1 True", host.Next());
            Assert.Equal("Click 手机 文字 null", host.Next());

            ui.OnThumbnailDataList(new List<ThumbnailData>
            {
                new ThumbnailData
                {
                    SeqId = 7, DeviceId = "dev-1", Type = ClipboardSyncDataSource.MobilPhone, Source = CopySource.Remote,
                    ThumbnailDataList = new List<ClipboardThumbnailData>
                    {
                        new ClipboardThumbnailData { DataType = ThumbnailDataType.ImageData, TransferData = "AAAA" },
                        new ClipboardThumbnailData { DataType = ThumbnailDataType.TextData, TransferData = "hello" },
                    }
                }
            });
            Assert.Equal("List 1 MobilPhone Remote TextData hello", window.Next());
        }
    }
}
