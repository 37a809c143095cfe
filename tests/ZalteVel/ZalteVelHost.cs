using System;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Web.WebView2.Core;
using Xunit;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop;
using ZalteVel.Services.UI.Interface;

namespace Tests.ZalteVel
{
    [CollectionDefinition("ZalteVel", DisableParallelization = true)]
    public class ZalteVelCollection
    {
    }

    /// <summary>
    /// The program's services as IocHelper builds and starts them, with the web view (WPF) replaced
    /// by a recorder of the posted messages and the update dialog service (WPF) left out.
    /// </summary>
    internal static class ZalteVelHost
    {
        public static readonly WebPosts Posts = new WebPosts();
        public static readonly string Temp = TestFolder.Root;

        static ZalteVelHost()
        {
            typeof(IocHelper).GetProperty(nameof(IocHelper.Services)).SetValue(null, new Provider(IocHelper.Services));
            IocHelper.Init();
        }

        public static void Route(long id, string method, object parameters, int mode = 0)
        {
            var router = new WebMsgRouter();
            router.Init();
            router.OnMessageReceived(JsonSerializer.Serialize(new { mode, data = new { id, request = new { method, @params = parameters } } }));
        }

        private sealed class Provider(IServiceProvider inner) : IServiceProvider
        {
            public object GetService(Type type) =>
                type == typeof(IWebViewService) ? Posts : type == typeof(IUpdateService) ? null : inner.GetService(type);
        }
    }

    internal sealed class WebPosts : IWebViewService
    {
        private readonly BlockingCollection<string> posts_ = new BlockingCollection<string>();

        public bool IsEmpty => posts_.Count == 0;

        public bool PostWebMessageAsJson(string web_message_as_json)
        {
            posts_.Add(web_message_as_json);
            return true;
        }

        /// <summary>
        /// The data of the next message posted under id; messages under other ids are passed over.
        /// </summary>
        public JsonNode Reply(long id)
        {
            while (posts_.TryTake(out var post, 10000))
            {
                var node = JsonNode.Parse(post);
                if ((long)node["id"] == id)
                    return node["response"]["data"];
            }
            throw new TimeoutException($"no reply to {id}");
        }

        public void Clear()
        {
            while (posts_.TryTake(out _)) { }
        }

        public void Init(CoreWebView2 core_web_view2) { }
        public void Unint() { }
        public void Reload() { }
    }
}
