/*
 * The native callbacks are called directly on DllHelper's static handlers, with IntPtr.Zero as
 * user data, and the test checks what they pass on to IUIFunction. The constructor swaps the
 * InterfaceManager singleton's UIFunction for a recorder, and Dispose puts the earlier one back.
 * xUnit creates a new instance of the class for each test, so every test starts with an empty
 * recorder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SubtitleTranscription;
using SubtitleTranscription.DialogManager;
using SubtitleTranscription.UIManager;
using SubtitleTranscription.Utils;
using Xunit;
using static SubtitleTranscription.DialogManager.ContentDialogManager;

namespace Tests.SubtitleTranscription
{
    /// <summary>
    /// The native engine's callbacks, called as LibSubtitleBusiness.dll calls them, reach the UI calls
    /// of the captions window (here recorded in place of the WinUI implementation).
    /// </summary>
    public class BusinessEventTests : IDisposable
    {
        /// <summary>
        /// Turns each plain UI call into a string in Calls. Dialog requests are kept with their
        /// delegates, so that tests can compare delegate identity.
        /// </summary>
        private sealed class RecordingUI : IUIFunction
        {
            public readonly List<string> Calls = new List<string>();
            public readonly List<(ContentDialogType Type, Action Left, Action Right, Action Exit)> Dialogs = new();
            public void CaptureResumeMode() => Calls.Add("resume");
            public void CaptureSuspendMode() => Calls.Add("suspend");
            /// <summary>
            /// For example, the caption test expects "大家好|Hello everyone|7".
            /// </summary>
            public void NewDataArrived(string originTxt, string translationTxt, ref int segID) => Calls.Add($"{originTxt}|{translationTxt}|{segID}");
            public void ShowContentDialog(ContentDialogType type, Action leftAction, Action rightAction, Action exitAction) => Dialogs.Add((type, leftAction, rightAction, exitAction));
        }

        /// <summary>
        /// Kept so that Dispose can restore the singleton. Otherwise the process-wide
        /// InterfaceManager would keep this test's recorder after the test ends.
        /// </summary>
        private readonly IUIFunction realUI;
        private readonly RecordingUI ui = new RecordingUI();

        public BusinessEventTests()
        {
            realUI = InterfaceManager.GetInstance().UIFunction;
            InterfaceManager.GetInstance().UIFunction = ui;
        }

        public void Dispose()
        {
            InterfaceManager.GetInstance().UIFunction = realUI;
        }

        [Theory]
        [InlineData(DllHelper.BusinessEventType.kNeedAccountLogin, ContentDialogType.MiLoginInfo)]
        [InlineData(DllHelper.BusinessEventType.kAccountLoginFailed, ContentDialogType.MiLoginFailed)]
        public void LoginEventsAskToLogInWithCancelAsLeftAndExit(DllHelper.BusinessEventType type, ContentDialogType dialog)
        {
            // The login events should show exactly one dialog, and nothing else.
            DllHelper.OnBusinessEventInvokeDelegate(type, IntPtr.Zero);

            var shown = Assert.Single(ui.Dialogs);
            Assert.Equal(dialog, shown.Type);
            Assert.NotNull(shown.Right);
            // Cancel on the left and closing the dialog must run the very same delegate instance,
            // while the right button gets a different one.
            Assert.Same(shown.Left, shown.Exit);
            Assert.NotSame(shown.Left, shown.Right);
        }

        [Fact]
        public void SuspendAndResumeEventsSwitchTheCaptureMode()
        {
            DllHelper.OnBusinessEventInvokeDelegate(DllHelper.BusinessEventType.kSuspendWork, IntPtr.Zero);
            DllHelper.OnBusinessEventInvokeDelegate(DllHelper.BusinessEventType.kResumeWork, IntPtr.Zero);
            // Of the two Aivs events, only kEmptyDataTimeout is expected to suspend.
            // kRefreshAutoToken must record neither a call nor a dialog.
            DllHelper.OnAivsEventInvokeDelegate(DllHelper.AivsEventType.kRefreshAutoToken, IntPtr.Zero);
            DllHelper.OnAivsEventInvokeDelegate(DllHelper.AivsEventType.kEmptyDataTimeout, IntPtr.Zero);

            // The order matters: suspend, resume, then the suspend from the empty-data timeout.
            Assert.Equal(new[] { "suspend", "resume", "suspend" }, ui.Calls);
            Assert.Empty(ui.Dialogs);
        }

        [Fact]
        public void ArrivingCaptionsReachTheViewWithTheirSegment()
        {
            // The texts go in as native UTF-16 buffers, as the DLL hands them over. The finally
            // block frees them even if the handler throws.
            IntPtr origin = Marshal.StringToHGlobalUni("大家好");
            IntPtr translation = Marshal.StringToHGlobalUni("Hello everyone");
            try
            {
                int segId = 7;
                // segId goes by reference, and 7 is expected to reach NewDataArrived unchanged.
                DllHelper.OnArriveNewDataDelegate(origin, translation, ref segId, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeHGlobal(origin);
                Marshal.FreeHGlobal(translation);
            }

            Assert.Equal(new[] { "大家好|Hello everyone|7" }, ui.Calls);
        }
    }
}
