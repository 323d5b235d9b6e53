/*
 * Writes four keyed values through CacheConnect, each with a different expiry choice, and prints
 * every key's read. It then calls ClearCacheContainKey with the text the client1 keys share and
 * prints the same reads again, so the two listings can be compared.
 */
using System;
namespace ESSConnect.Example
{
    /// <summary>
    /// Stores entries for two clients, clears one client's entries and prints every read.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Sets the read order for both listings, so it must hold every key written in Main.
        /// </summary>
        private static readonly string[] Keys = { "client1.name", "client1.city", "client2.name", "client2.city" };

        public static void Main()
        {
            CacheConnect.SetCache("client1.name", "Ann", CacheConnect.CacheExpiryTime.ShortTerm_5Minutes);
            CacheConnect.SetCache("client1.city", "Oslo", CacheConnect.CacheExpiryTime.LongTerm_24Hours);
            CacheConnect.SetCache("client2.name", "Bob", CacheConnect.CacheExpiryTime.MediumTerm_1Hour);
            CacheConnect.SetCache("client2.city", "Lima", CacheConnect.CacheExpiryTime.NoExpiry);
            PrintReads("After SetCache:");

            CacheConnect.ClearCacheContainKey("client1.");
            PrintReads("After ClearCacheContainKey(\"client1.\"):");
        }

        private static void PrintReads(string heading)
        {
            Console.WriteLine(heading);
            foreach (string key in Keys)
            {
                // A null read prints as (null), so every key still gets a line.
                Console.WriteLine("  " + key + " = " + (CacheConnect.GetCache(key) ?? "(null)"));
            }
        }
    }
}
