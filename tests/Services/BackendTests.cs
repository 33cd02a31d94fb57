/*
 * Drives the backend wrappers through the test host. Each test configures a wrapper and issues
 * asynchronous calls whose callbacks or events append tags to a list. It then advances the host
 * clock so the calls can complete, and asserts on what was collected. Covered are service lookup
 * by wrapper type, Parse accounts and rows, provider queues loaded from a Parse table, in-app
 * billing, and PlayFab login, user data and title content.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvatix.Playfab;
using Cyvatix.WebServices;
using OnePF;
using Parse;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

namespace Game.Tests.Services
{
    /// <summary>
    /// Derives from EngineTest, whose Host, Initialise and Create helpers every test below relies
    /// on.
    /// </summary>
    public class BackendTests : EngineTest
    {
        [Fact]
        public void ServiceLookupFallsBackToTheDummyWhereAWrapperLacksTheInterface()
        {
            Assert.Same(OpenIABWrapper.Instance, WebServiceUtils.Connection(WrapperType.OPEN_IAB));
            Assert.Same(ParseWrapper.Instance, WebServiceUtils.Database(WrapperType.PARSE));
            // Parse is found as a database but not as a purchase provider, so the lookup returns
            // the shared DummyWrapper rather than null. The same holds for PlayFab and AdColony
            // when asked for a connection.
            Assert.Same(DummyWrapper.Instance, WebServiceUtils.Purchase(WrapperType.PARSE));
            Assert.Same(DummyWrapper.Instance, WebServiceUtils.Connection(WrapperType.PLAY_FAB));
            Assert.Same(DummyWrapper.Instance, WebServiceUtils.Connection(WrapperType.AD_COLONY));
        }

        [Fact]
        public void ParseConnectsSignsUsInAndOutAndKeepsRows()
        {
            // Loads the Parse settings asset into the initialiser's m_settings field, and the
            // half-second advance lets the wrapper connect before IsConnected is checked.
            Initialise<ParseWrapperInitialiser>("m_settings", "Settings/ParseSettings");
            Host.Advance(0.5f);
            var parse = ParseWrapper.Instance;
            Assert.True(parse.IsConnected);
            var results = new List<string>();

            parse.SignUp("ann", "secret", ok => results.Add("up " + ok));
            // A second sign-up under the same name must fail. Both sign-ups share one advance, so
            // the expected list also fixes that their callbacks run in call order.
            parse.SignUp("ann", "other", ok => results.Add("again " + ok));
            Host.Advance(0.5f);
            // A wrong password gives "wrong False" and leaves the user unauthenticated until the
            // correct one is used.
            parse.SignIn("ann", "wrong", ok => results.Add("wrong " + ok));
            Host.Advance(0.5f);
            parse.SignIn("ann", "secret", ok => results.Add("in " + ok));
            Host.Advance(0.5f);
            Assert.True(parse.IsAuthenticated);
            Assert.Equal("ann", parse.UserName);
            parse.SignOut(ok => results.Add("out " + ok));
            Host.Advance(0.5f);
            Assert.Equal(new[] { "up True", "again False", "wrong False", "in True", "out True" }, results);
            Assert.False(parse.IsAuthenticated);
            // Signing in without a callback must still take effect, as UserName confirms after the
            // advance.
            parse.SignIn("ann", "secret");
            Host.Advance(0.5f);
            Assert.Equal("ann", parse.UserName);

            var row = new ParseObject("Scores");
            row["points"] = 10;
            parse.InsertRows(row, ok => results.Add("insert " + ok));
            Host.Advance(0.5f);
            List<ParseObject> rows = null;
            // SelectRows returns an untyped result that is cast to IEnumerable<ParseObject>, and
            // Single asserts that exactly one Scores row exists.
            parse.SelectRows(ParseObject.GetQuery("Scores"), (ok, data) => rows = ((IEnumerable<ParseObject>)data).ToList());
            Host.Advance(0.5f);
            Assert.Equal(10, rows.Single().Get<int>("points"));

            // Edits the fetched object in place and saves it with UpdateRows. The reselect still
            // finds a single row, now holding 20 instead of 10, so the row was changed rather than
            // duplicated.
            rows[0]["points"] = 20;
            parse.UpdateRows(rows[0]);
            Host.Advance(0.5f);
            parse.SelectRows(ParseObject.GetQuery("Scores"), (ok, data) => rows = ((IEnumerable<ParseObject>)data).ToList());
            Host.Advance(0.5f);
            Assert.Equal(20, rows.Single().Get<int>("points"));

            parse.DeleteRows(rows[0], ok => results.Add("delete " + ok));
            // Passing a string instead of a ParseObject must report failure through the callback,
            // giving "bad False". It runs in the same step as the delete.
            parse.InsertRows("not a row", ok => results.Add("bad " + ok));
            Host.Advance(0.5f);
            parse.SelectRows(ParseObject.GetQuery("Scores"), (ok, data) => rows = ((IEnumerable<ParseObject>)data).ToList());
            Host.Advance(0.5f);
            Assert.Empty(rows);
            Assert.Contains("delete True", results);
            Assert.Contains("bad False", results);
            parse.Release(ok => results.Add("release " + ok));
            Host.Advance(0.5f);
            Assert.Contains("release True", results);
        }

        [Fact]
        public void ProviderQueuesAreLoadedFromTheParseTableAndTheLoaderRemovesItself()
        {
            // Seeds the WrapperTypeQuene table through the Parse client before the wrapper starts.
            // One row lists an unrecognised name among its providers, and the other has a
            // queueName but no wrapperTypes. Host.Step lets both saves complete.
            ParseClient.Initialize("app", "key");
            var row = new ParseObject("WrapperTypeQuene");
            row["queueName"] = "video";
            row["wrapperTypes"] = new List<object> { "AD_COLONY", "Unknown", "PARSE" };
            row.SaveAsync();
            var incomplete = new ParseObject("WrapperTypeQuene");
            incomplete["queueName"] = "banner";
            incomplete.SaveAsync();
            Host.Step();

            Initialise<ParseWrapperInitialiser>("m_settings", "Settings/ParseSettings");
            WrapperTypeQueueController controller = null;
            // After three seconds the controller compares equal to null, showing that the loader
            // destroyed its own object once the queues were loaded.
            Host.Build(() => controller = Create<WrapperTypeQueueController>());
            Host.Advance(3);

            Assert.True(controller == null);
            // The video queue keeps list order with "Unknown" dropped: AD_COLONY is dequeued first
            // and PARSE is next. The banner row without wrapperTypes yields DUMMY.
            Assert.Equal(WrapperType.AD_COLONY, WrapperTypeQueue.Instance.Dequeue("video"));
            Assert.Equal(WrapperType.PARSE, WrapperTypeQueue.Instance.Peek("video"));
            Assert.Equal(WrapperType.DUMMY, WrapperTypeQueue.Instance.Peek("banner"));
            // The unparseable entry is reported as a logged error instead of stopping the load.
            Assert.Contains("Error: Не удалось преобразовать значение 'Unknown' в WrapperType.", Debug.Logged);
        }

        [Fact]
        public void BillingAnswersUnpaidAndRestoresWhatATestMarkedOwned()
        {
            // Auto-connect is turned off so the test calls Connect itself and controls when each
            // step happens.
            Host.Build(() =>
            {
                var initialiser = Create<OpenIABWrapperInitialiser>();
                Host.Set(initialiser, "m_settings", Resources.Load("Tests/Store"));
                Host.Set(initialiser, "m_autoConnect", false);
            });
            var billing = OpenIABWrapper.Instance;
            var results = new List<string>();
            billing.Connect(ok => results.Add("connect " + ok));
            Host.Advance(0.5f);
            billing.RequestProducts((ok, aliases) => results.Add("products " + ok));
            Host.Advance(0.5f);
            // With nothing owned yet, buying Witch fails and restore reports no aliases. The empty
            // join therefore gives "restore " with a trailing space.
            billing.PurchaseProduct("Witch", ok => results.Add("buy " + ok));
            Host.Advance(0.5f);
            billing.RestorePurchases((ok, aliases) => results.Add("restore " + string.Join(",", aliases)));
            Host.Advance(0.5f);
            Assert.Equal(new[] { "connect True", "products True", "buy False", "restore " }, results);
            // The product request filled StoreProducts, giving Witch a price of 0.99 and marking
            // Gift as loaded.
            Assert.Equal("0.99", billing.Settings.StoreProducts.GetData("Witch").Price);
            Assert.True(billing.Settings.StoreProducts.GetData("Gift").IsLoaded);

            // Two SKUs are marked owned before products are requested again, yet restore reports
            // only Witch.
            BillingStandIn.MarkOwned("com.example.tap.witch");
            BillingStandIn.MarkOwned("com.example.tap.no_ads");
            billing.RequestProducts();
            Host.Advance(0.5f);
            billing.RestorePurchases((ok, aliases) => results.Add("restore " + string.Join(",", aliases)));
            Host.Advance(0.5f);
            Assert.Equal("restore Witch", results.Last());

            // Coins buys successfully, but IsBought stays false afterwards.
            billing.PurchaseProduct("Coins", ok => results.Add("coins " + ok));
            Host.Advance(0.5f);
            Assert.Equal("coins True", results.Last());
            Assert.False(billing.Settings.StoreProducts.GetData("Coins").IsBought);
        }

        [Fact]
        public void PlayFabLogsInKeepsUserDataAndServesTheTitle()
        {
            // Seeds title data, news, the catalog and a "skins" store before initialising, so
            // every title request has one entry to report.
            PlayFabTitle.Data["motd"] = "hello";
            PlayFabTitle.News.Add(new TitleNewsItem { Title = "News" });
            PlayFabTitle.Catalog.Add(new CatalogItem { ItemId = "Witch", CatalogVersion = "main" });
            PlayFabTitle.Stores["skins"] = new List<StoreItem> { new StoreItem { ItemId = "Witch" } };
            Initialise<PlayfabInitializer>("Settings", "Settings/PlayfabSettings");
            var playfab = PlayfabWrapper.Instance;
            var log = new List<string>();
            // Each handler appends a tag, so the final log records which events fired and in what
            // order.
            playfab.LoginResult += (s, e) => log.Add("login " + e.Result);
            playfab.UpdateUserDataResult += (s, e) => log.Add("update " + e.Success);
            playfab.ResponseUserData += (s, e) => log.Add("points " + e.Data["points"].Value);
            playfab.ResponseTitleData += (s, e) => log.Add("motd " + e.Data["motd"]);
            playfab.ResponseTitleNews += (s, e) => log.Add("news " + e.Items.Count);
            playfab.ResponseCatalogItems += (s, e) => log.Add("catalog " + e.Items[0].ItemId);
            playfab.ResponseStoreItems += (s, e) => log.Add("store " + e.Items[0].ItemId);

            // An empty custom id must raise LoginResult with InvalidParams before the real id logs
            // in successfully.
            playfab.LoginWithCustomId(string.Empty);
            playfab.LoginWithCustomId("device");
            Host.Advance(0.3f);
            Assert.True(playfab.IsLogin);
            // The update gets its own advance so the later RequestUserData reads back points 42.
            playfab.UpdateUserData(new Dictionary<string, string> { { "points", "42" } });
            Host.Advance(0.3f);
            // All five requests share one advance, and the expected log requires their responses
            // to arrive in request order.
            playfab.RequestUserData(new List<string> { "points" });
            playfab.RequestTitleData();
            playfab.RequestTitleNews();
            playfab.RequestCatalogItems();
            playfab.RequestStoreItems();
            Host.Advance(1);

            Assert.Equal(new[] { "login InvalidParams", "login Success", "update True", "points 42", "motd hello", "news 1", "catalog Witch", "store Witch" }, log);
        }
    }
}
