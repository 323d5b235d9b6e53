/*
 * Tests the static CacheConnect store through its three calls: SetCache writes a key, GetCache
 * reads it back, and ClearCacheContainKey removes keys by substring. Each test writes under its
 * own key prefix and then asserts what reads return, including expiry and removal.
 */
using System.Threading;
using Xunit;
namespace ESSConnect.Tests
{
    /// <summary>
    /// The cache is static and shared by the whole run, so every test uses keys of its own and
    /// all of them stay in this one class, which xunit runs one test at a time.
    /// </summary>
    public class CacheConnectTests
    {
        [Fact]
        public void SetCacheStoresAndReplacesValues()
        {
            CacheConnect.SetCache("store.a", "first");
            CacheConnect.SetCache("store.b", 42, CacheConnect.CacheExpiryTime.LongTerm_24Hours);
            // Setting store.a a second time checks that a later write replaces the earlier value
            // for the same key.
            CacheConnect.SetCache("store.a", "second");

            Assert.Equal("second", CacheConnect.GetCache("store.a"));
            Assert.Equal(42, CacheConnect.GetCache("store.b"));
            // A key that was never set is expected to read back as null.
            Assert.Null(CacheConnect.GetCache("store.never"));
        }

        [Fact]
        public void GetCacheReturnsNullOnceLifetimeHasPassed()
        {
            CacheConnect.SetCache("life.short", "short", CacheConnect.CacheExpiryTime.ShortTerm_30Seconds);
            CacheConnect.SetCache("life.forever", "forever", CacheConnect.CacheExpiryTime.NoExpiry);
            Assert.Equal("short", CacheConnect.GetCache("life.short"));

            // Waits 31 seconds, so the short-term entry has outlived its 30-second lifetime while
            // the NoExpiry entry has not; this keeps the test slow.
            Thread.Sleep(31000);

            Assert.Null(CacheConnect.GetCache("life.short"));
            Assert.Equal("forever", CacheConnect.GetCache("life.forever"));
        }

        [Fact]
        public void ClearCacheContainKeyRemovesOnlyMatchingKeys()
        {
            CacheConnect.SetCache("clear.client1.name", "Ann");
            CacheConnect.SetCache("clear.client1.city", "Oslo");
            CacheConnect.SetCache("clear.CLIENT1.code", "C1");
            CacheConnect.SetCache("clear.client2.name", "Bob");

            // The match is expected to be a case-sensitive substring test, so clear.CLIENT1.code
            // and client2 keys survive.
            CacheConnect.ClearCacheContainKey("client1");

            Assert.Null(CacheConnect.GetCache("clear.client1.name"));
            Assert.Null(CacheConnect.GetCache("clear.client1.city"));
            Assert.Equal("C1", CacheConnect.GetCache("clear.CLIENT1.code"));
            Assert.Equal("Bob", CacheConnect.GetCache("clear.client2.name"));
        }
    }
}
