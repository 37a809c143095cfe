/*
 * The first fact acts as the host on the shared messenger: it records the meeting-assistant
 * requests and answers the enrollment query with a failure. Opening a SmartTrack mic must then ask
 * for a voiceprint recording. The second fact runs two one-second countdowns. The stopped one must
 * neither finish nor change its count.
 */
using System;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using PcControlCenter.EventMessage;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using Xunit;

namespace Tests.PcControlCenter
{
    public class MeetingAndMiracastTests
    {
        [Fact]
        public void SmartTrackWithoutVoiceprintAsksTheHostToRecordOne()
        {
            // the host (002) answers the meeting-assistant requests: no voiceprint has been recorded
            var host = new object();
            // Filled by the messenger handler and drained here with a ten-second wait.
            var requests = new BlockingCollection<string>();
            WeakReferenceMessenger.Default.Register<CommonBusinessMessage, string>(host, CommonBusinessMessage.MessageToke, (_, message) =>
            {
                // other tests' jobs send their business messages on the same messenger at the same time
                if (message.CurBusinessType != CommonBusinessMessage.BusinessType.HandleMeetingAssistantService)
                {
                    return;
                }
                var request = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
                // Params print empty for the first request, hence the trailing space in
                // "get_enroll_train_data ".
                requests.Add($"{request.Method} {request.Params}");
                if (request.Method == "get_enroll_train_data")
                {
                    // The flag is set before the handle is released, so the waiting item reads the
                    // failure once it wakes.
                    GlobalHelper.IsGetEnrollTrainDataSuccess = false;
                    GlobalHelper.WaitGetEnrollTrainDataReduction.Set();
                }
            });
            try
            {
                // The command asks for enrollment data; on the failed answer it sends the popup
                // request with type 1.
                new NsMicItemModel { MicType = NsMicType.SmartTrack }.OpenItemFuncCommand.Execute(null);

                Assert.True(requests.TryTake(out var first, TimeSpan.FromSeconds(10)));
                Assert.Equal("get_enroll_train_data ", first);
                Assert.True(requests.TryTake(out var second, TimeSpan.FromSeconds(10)));
                Assert.Equal("voiceprint_recording_popup {\"type\":1}", second);
            }
            finally
            {
                // Removes this handler so later business messages don't reach a finished fact's
                // queue.
                WeakReferenceMessenger.Default.UnregisterAll(host);
            }
        }

        [Fact]
        public async Task VerifyCodeDialogTimesOutUnlessStopped()
        {
            var waiting = new VerifyViewModel { CountdownSeconds = 1 };
            var stopped = new VerifyViewModel { CountdownSeconds = 1 };
            var timedOut = new TaskCompletionSource();
            var stoppedTimedOut = false;
            waiting.CountdownFinished += () => timedOut.TrySetResult();
            stopped.CountdownFinished += () => stoppedTimedOut = true;
            // Stopped before any tick can happen.
            stopped.StopCountdown();

            await timedOut.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // An extra half second after the other countdown ends gives the stopped one time to
            // fire, if it were still running.
            await Task.Delay(500);
            Assert.Equal(0, waiting.CountdownSeconds);
            Assert.False(stoppedTimedOut);
            Assert.Equal(1, stopped.CountdownSeconds);
        }
    }
}
