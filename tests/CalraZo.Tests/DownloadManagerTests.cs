/*
 * Runs DownloadManager against a LocalServer. The tests check how Get combines a stored reply, a
 * bundled default and the network, that a failed request reaches only the error handler and is not
 * stored, and how Post encodes its form. Each test first sets or removes its own store key,
 * because the store keeps values from earlier runs. Calls gathers the handler's (sender, e, s)
 * arguments, and its WaitFor awaits a given number of calls.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace CalraZo.Tests
{
    public class DownloadManagerTests
    {
        private static bool Stored(string key, string value)
        {
            // Storing can lag behind the callback, so this polls for up to five seconds until the
            // stored value matches.
            return SpinWait.SpinUntil(() => value.Equals(DownloadManager.GetStoreData(key)), 5000);
        }

        [Fact]
        public async Task GetStoresTheReplyAndHandsItBackWithoutNetwork()
        {
            const string key = "test-get";
            // Removing the key first makes this Get go to the network, whatever an earlier run
            // stored.
            DownloadManager.RemoveStoreKey(key);
            using var server = new LocalServer { Body = "{\"deals\":[]}" };

            var first = new Calls();
            new DownloadManager(server.Url, first.Handler).Get(key);
            await first.WaitFor(1);
            Assert.Equal("{\"deals\":[]}", first.List[0].S);
            // A reply from the network comes with the download's event args as e.
            Assert.IsType<DownloadStringCompletedEventArgs>(first.List[0].E);
            Assert.True(Stored(key, "{\"deals\":[]}"));

            var second = new Calls();
            var manager = new DownloadManager(server.Url, second.Handler);
            manager.Get(key, null, DownloadCallType.NoNetworkWhenCacheFound);
            await second.WaitFor(1);
            // With a reply stored and NoNetworkWhenCacheFound, the handler gets the manager as
            // sender, the key as e and the stored text, and the server still has only the first
            // request.
            Assert.Equal((manager, (object)key, "{\"deals\":[]}"), second.List[0]);
            Assert.Single(server.Requests);
        }

        [Fact]
        public async Task NoCacheCallbackSkipsTheStoredReplyAndStoresTheNewOne()
        {
            const string key = "test-nocache";
            // This stale value must not reach the handler.
            DownloadManager.putStoreData(key, "old");
            using var server = new LocalServer { Body = "new" };

            var calls = new Calls();
            new DownloadManager(server.Url, calls.Handler).Get(key, null, DownloadCallType.NoCacheCallback);
            await calls.WaitFor(1);
            Assert.Equal("new", calls.List[0].S);
            Assert.True(Stored(key, "new"));
            // Only the fresh reply arrives; "old" is never handed back.
            Assert.Single(calls.List);
        }

        [Fact]
        public async Task DefaultKeyIsHandedFirstWhenNothingIsStored()
        {
            const string key = "test-default";
            DownloadManager.RemoveStoreKey(key);
            using var server = new LocalServer { Body = "{\"divisions\":[]}" };

            var calls = new Calls();
            new DownloadManager(server.Url, calls.Handler).Get(key, "res/cities.json");
            await calls.WaitFor(2);
            // With nothing stored, the bundled res/cities.json comes first, with its path as e,
            // and the server's reply follows as a second call.
            Assert.Equal("res/cities.json", calls.List[0].E);
            Assert.Contains("\"beijing\"", calls.List[0].S);
            Assert.Equal("{\"divisions\":[]}", calls.List[1].S);
        }

        [Fact]
        public async Task FailedRequestReachesOnlyTheErrorHandler()
        {
            const string key = "test-error";
            DownloadManager.RemoveStoreKey(key);
            using var server = new LocalServer { Status = 500, Body = "oops" };

            var calls = new Calls();
            var errors = new Calls();
            new DownloadManager(server.Url, calls.Handler).OnError(errors.Handler).Get(key);
            await errors.WaitFor(1);
            // The error handler gets null text, the data handler is never called, and nothing is
            // stored under the key.
            Assert.Null(errors.List[0].S);
            Assert.Empty(calls.List);
            Assert.False(DownloadManager.Store.Contains(key));
        }

        [Fact]
        public async Task PostSendsUrlEncodedForm()
        {
            using var server = new LocalServer { Body = "{\"user\":{}}" };
            var pars = new Dictionary<string, object> { { "username", "li lei" }, { "password", "a&b=c" } };

            var calls = new Calls();
            new DownloadManager(server.Url, calls.Handler).Post(pars);
            await calls.WaitFor(1);
            Assert.Equal("{\"user\":{}}", calls.List[0].S);
            // The space becomes '+', and the '&' and '=' inside a value are percent-encoded so
            // they do not split pairs; the server records the method, content type and body.
            Assert.Equal("POST application/x-www-form-urlencoded username=li+lei&password=a%26b%3Dc", Assert.Single(server.Requests));
        }
    }
}
