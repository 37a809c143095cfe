/*
 * Runs the program's services as ZalteVelHost sets them up. Requests go in through Route, which
 * wraps a method and its params in the router's JSON envelope. Posts.Reply then waits up to 10 s
 * for the posted message carrying the same id. Every test uses its own ids, so Reply passes over
 * replies left by earlier steps or tests. The collection runs these tests one at a time because
 * they share one service container, one post queue and one temp folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MidaNor;
using SolleRa.CommonSpace;
using Xunit;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.JSNativeInterop.Handlers;
using ZalteVel.Services.Business.Interface;
using ZalteVel.Services.UI.Interface;
using static Tests.ZalteVel.ZalteVelHost;

namespace Tests.ZalteVel
{
    [Collection("ZalteVel")]
    public class ZalteVelTests
    {
        /// <summary>
        /// Resolves through IocHelper.Services, which ZalteVelHost replaces with its provider, so
        /// IWebViewService yields the recorder.
        /// </summary>
        private static T Service<T>() => (T)IocHelper.Services.GetService(typeof(T));

        [Fact]
        public void SearchIsAnsweredWithTheFilesUnderTheSearchFolder()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Temp, "search")).FullName;
            // Three of the names contain "report" in some letter case, and notes.md does not.
            foreach (var name in new[] { "report.txt", "Report-2024.docx", "old report.pdf", "notes.md" })
                File.WriteAllText(Path.Combine(dir, name), "x");
            // The false argument, together with this folder, makes it the folder that Search looks
            // in.
            SearchBusinessCLRWrapper.GetInstance().HandleSearchPathUpdate(false, dir);

            // "search_by_file_type": a flat page of the matches of the asked types
            SearchBusinessCLRWrapper.GetInstance().Search(new SearchParam
            { query_id = 1, key_word = "REPORT", search_target = 2, file_type = 0xFFF, current_page = 1, page_size = 2 });
            var page = Posts.Reply(1);
            // page_size 2 returns two of the three matches, and search_end false says that more
            // remain.
            Assert.Equal(new[] { "old report.pdf", "Report-2024.docx" }, page["file_list"].AsArray().Select(f => Path.GetFileName((string)f["file_path"])));
            Assert.False((bool)page["search_end"]);

            // "search": the best match and the matches grouped by type; the unit-test page hears of it too
            var heard = new ManualResetEventSlim();
            // The handler is attached before the search so the event cannot go by unheard. The
            // query_id filter ignores events from the first query.
            Service<ISearchUIService>().OnSearchResultEvent += res => { if (res.query_id == 2) heard.Set(); };
            SearchBusinessCLRWrapper.GetInstance().Search(new SearchParam { query_id = 2, key_word = "report", search_target = 1 });
            var first = Posts.Reply(2);
            Assert.True(heard.Wait(10000));
            Assert.EndsWith("report.txt", (string)first["best_match"][0]["file_path"]);
            // The grouped lists hold all three matches together, and notes.md is left out.
            Assert.Equal(3, first["file_list"].AsArray().Sum(t => t["files"].AsArray().Count));
        }

        [Fact]
        public void ToastServiceIsRegisteredAndStarted()
        {
            // A non-null view model shows that the toast service was registered and started by
            // IocHelper.Init.
            Assert.NotNull(Service<INotifyToastUIService>().GetNotifyToastViewModel());
        }

        [Fact]
        public void KeywordIsSplitFromTheCommandLineCondition()
        {
            // The method is private and static, so it is reached by reflection. Its two out
            // strings come back in args[1] and args[2] after Invoke.
            var split = typeof(SearchMsgHandler).GetMethod("GetKeyWordAndExtraData", BindingFlags.NonPublic | BindingFlags.Static);
            (string, string) Split(string text)
            {
                var args = new object[] { new JsRequest { Params = new() { ["text"] = text } }, "", "" };
                split.Invoke(null, args);
                return ((string)args[1], (string)args[2]);
            }

            // Words that merely contain "condition" stay in the keyword. Only a JSON object after
            // the keyword is split off as extra data.
            Assert.Equal(("air conditioner", ""), Split("air conditioner"));
            Assert.Equal(("condition", ""), Split("condition"));
            Assert.Equal(("kw", "{\"condition\":{\"path\":\"D:\"}}"), Split("kw {\"condition\":{\"path\":\"D:\"}}"));
        }

        [Fact]
        public void HistoryIsKeptPerDeviceNewestFirstAndCapped()
        {
            var search = Service<ISearchService>();
            // Both lists are emptied first, so the counts below start from zero whatever earlier
            // tests stored.
            search.ClearSearchHistory("pad");
            search.ClearSearchHistory(null);
            // This adds 101 entries, k0 to k100, which is one more than the cap of 100, so the
            // oldest, k0, drops out.
            for (int i = 0; i <= 100; i++)
                search.AddSearchHistory("k" + i, "pad");
            search.AddSearchHistory("local", "");
            // Adding k50 again moves it to the front instead of adding a duplicate, so the count
            // stays at 100.
            search.AddSearchHistory("k50", "pad");

            Route(11, "get_search_history", new { device_id = "pad" });
            var records = Posts.Reply(11)["record"].AsArray().Select(r => (string)r).ToList();
            Assert.Equal(100, records.Count);
            Assert.Equal(new[] { "k50", "k100", "k99" }, records.Take(3));
            Assert.DoesNotContain("k0", records);

            Route(12, "remove_record", new { text = "k50", device_id = "pad" });
            // The reply to id 12 is never read, and Reply(13) passes over it.
            Route(13, "get_search_history", new { device_id = "pad" });
            Assert.Equal("k100", (string)Posts.Reply(13)["record"][0]);

            // A request without device_id reads the list that was written with an empty device.
            Route(14, "get_search_history", new { });
            Assert.Equal("local", (string)Posts.Reply(14)["record"].AsArray().Single());
        }

        [Fact]
        public void FileOperationsAreAnsweredWithTheirStatus()
        {
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var file = Path.Combine(Temp, "clip.MP4");
            // The capitalised .MP4 still counts as audio/video below, even though its content is a
            // single letter, while a.txt gets kErrorFileType.
            File.WriteAllText(file, "x");
            File.WriteAllText(Path.Combine(Temp, "a.txt"), "x");

            Route(21, "check_file_exist", new { file_path = file });
            Assert.Equal((int)FileOperationResult.kSuccess, (int)Posts.Reply(21)["status"]);
            Route(22, "open_file", new { file_path = Path.Combine(Temp, "missing.txt") });
            Assert.Equal((int)FileOperationResult.kNotExists, (int)Posts.Reply(22)["status"]);
            Route(23, "get_audio_video_duration", new { file_path = Path.Combine(Temp, "a.txt") });
            Assert.Equal((int)FileOperationResult.kErrorFileType, (int)Posts.Reply(23)["status"]);
            Route(24, "get_audio_video_duration", new { file_path = file });
            Assert.Equal((int)FileOperationResult.kSuccess, (int)Posts.Reply(24)["status"]);
        }

        [Fact]
        public void DeviceConnectIsAnsweredUnderTheRequestId()
        {
            // The connect result comes back through the web view under request id 31. No device
            // named pad-1 exists here, so the status is kNotConnected.
            DistSearchCLrWrapper.GetInstance().HandleConnectDevice("pad-1", 31);
            Assert.Equal(DistSearchCLrWrapper.kNotConnected, (uint)Posts.Reply(31)["connect_status"]);
        }

        [Fact]
        public void ServiceStateIsPushedUnderTheRegisteredId()
        {
            Route(41, "register_aiservice_state_change", new { });
            Assert.Equal(0, (int)Posts.Reply(41)["status"]);
        }

        [Fact]
        public void CommandLineSearchIsHandedToThePageWhenItRegistersForIntents()
        {
            // The JSON is turned into keyword plus condition: type PDF becomes file_type 32, and
            // size 1000 with LE becomes min_size 0 and max_size 1000.
            MainHelper.GetInstance().ProcessCommandLine(new[] { "--search_file", "{\"name\":\"report\",\"type\":\"PDF\",\"size\":1000,\"size_compare\":\"LE\"}" });

            // The query is held until the page registers for intents. Handing it over empties
            // Args.SearchQuery, so it is delivered only once.
            Route(51, "register_intent", new { });
            var intent = Posts.Reply(51);
            Assert.Equal(100, (int)intent["intent"]);
            Assert.Equal("report {\"condition\":{\"file_type\":32,\"min_size\":0,\"max_size\":1000}}",
                (string)System.Text.Json.Nodes.JsonNode.Parse((string)intent["msg"])["name"]);
            Assert.Equal("", MainHelper.GetInstance().Args.SearchQuery);
        }

        [Fact]
        public void MatchPointsCloseOrOverlappingAreMerged()
        {
            var ui = Service<ISearchUIService>();
            // The ranges 1000–3000 and 2000–4000 overlap and merge into 1000–4000, while
            // 20000–21000 stays on its own.
            ui.OnMatchPointsResult(new MatchPointsSearchRes
            {
                query_id = 61,
                match_points = new List<MatchPoint> { new() { start_point = 1000, end_point = 3000 }, new() { start_point = 2000, end_point = 4000 }, new() { start_point = 20000, end_point = 21000 } }
            });
            var points = Posts.Reply(61)["match_points"].AsArray().Select(p => ((ulong)p["start_point"], (ulong)p["end_point"]));
            Assert.Equal(new[] { (1000UL, 4000UL), (20000UL, 21000UL) }, points);

            // With match_points left unset, the reply is an empty array.
            ui.OnMatchPointsResult(new MatchPointsSearchRes { query_id = 62 });
            Assert.Empty(Posts.Reply(62)["match_points"].AsArray());
        }

        [Fact]
        public void RouterAnswersOnlyWellFormedRequestsOfKnownMethods()
        {
            // Emptied first so that leftovers from other tests cannot count against this one.
            Posts.Clear();
            // A message in mode 1, a method the router does not know, and text that is not JSON
            // should each post nothing, and none of them may throw.
            Route(71, "register_aiservice_state_change", new { }, mode: 1);
            Route(72, "no_such_method", new { });
            new WebMsgRouter().OnMessageReceived("{not json");
            Assert.True(Posts.IsEmpty);
        }
    }
}
