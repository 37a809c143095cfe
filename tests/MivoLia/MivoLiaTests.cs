using System;
using System.Text.Json;
using System.Threading.Tasks;
using MivoLia.Helper;
using MivoLia.Invokers;
using MivoLia.WebView;
using Xunit;

namespace Tests.MivoLia
{
    public class MivoLiaTests
    {
        /// <summary>
        /// A second start sends its arguments over the single-instance pipe as App.OnLaunched does,
        /// and the first instance's listener gets them whole, spaces included.
        /// </summary>
        [Fact]
        public async Task SecondStartArgumentsReachTheFirstInstance()
        {
            string[] argv = { "MivoLia.exe", "--pin_app_info", "app with spaces", "-i", "5" };
            var received = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            Task listener = NamePipeHelper.ListenFromNamePipe(message => received.TrySetResult(message));
            try
            {
                await NamePipeHelper.SendToNamePipeAsync(JsonSerializer.Serialize(argv));
                string message = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal(argv, JsonSerializer.Deserialize<string[]>(message));
            }
            finally
            {
                NamePipeHelper.StopListen();
                await listener.WaitAsync(TimeSpan.FromSeconds(10));
            }
        }

        /// <summary>
        /// A reply the module broadcasts (query id -1) goes to each waiting call of its method: a
        /// listener keeps getting them, a one-shot call gets one, a cancelled call none.
        /// </summary>
        [Fact]
        public void BroadcastRepliesReachListenersAndOneShotCallsOnce()
        {
            var callbacks = new JsCallbackManager();
            callbacks.Add("register_intent", 1, true);
            callbacks.Add("register_intent", 2, false);
            callbacks.Add("register_intent", 3, true);
            callbacks.RemoveId(3);

            callbacks.GetId("register_intent", out long[] first);
            callbacks.GetId("register_intent", out long[] second);
            callbacks.GetId("get_workLoad_mode", out long[] none);

            Assert.Equal(new long[] { 1, 2 }, first);
            Assert.Equal(new long[] { 1 }, second);
            Assert.Null(none);
        }
        /// <summary>
        /// A page request in the shape dist/index.html posts, handed to the native module through
        /// SvrCModuleInvoker, is answered through the module's callback with its method and id.
        /// </summary>
        [Fact]
        public void ModuleRequestIsAnsweredWithItsId()
        {
            const string posted = "{\"mode\":0,\"data\":{\"id\":7,\"persistent\":false,\"request\":{\"method\":\"get_workLoad_mode\",\"params\":{}}}}";
            var query = JsonSerializer.Deserialize<JsQuery>(posted, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            (string method, ulong id) answer = default;
            OnFailureCallback onFailure = (method, code, message, id) => answer = (method, id);
            SvrCModuleInvoker.OnFailureEvent += onFailure;
            try
            {
                Assert.True(SvrCModuleInvoker.CreateSvrCModule());
                Assert.True(SvrCModuleInvoker.Execute(JsonSerializer.Serialize(query.Data.Request), query.Data.Id));
                Assert.Equal(("get_workLoad_mode", 7UL), answer);
            }
            finally
            {
                SvrCModuleInvoker.OnFailureEvent -= onFailure;
                SvrCModuleInvoker.DestroySvrCModule();
            }
        }
    }
}
