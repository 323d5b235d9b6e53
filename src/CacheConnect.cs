using System;
using System.Collections.Generic;
namespace ESSConnect
{


    public class CacheConnect
    {
        /// <summary>
        /// Each value is a lifetime in seconds. Several names share a value (SlidingExpiry_1Hour,
        /// MediumTerm_1Hour and AbsoluteExpiry_1Hour are all 3600), so they cannot be told apart
        /// once passed in, and every entry expires a fixed time after it was set; reading never
        /// extends it.
        /// </summary>
        public enum CacheExpiryTime
        {
            /// <summary>
            /// No Expiry.
            /// </summary>
            NoExpiry = 0,
            /// <summary>
            /// 30 Seconds.
            /// </summary>
            ShortTerm_30Seconds = 30,
            /// <summary>
            /// 1 Minute.
            /// </summary>
            ShortTerm_1Minute = 60,
            /// <summary>
            /// 5 Minutes.
            /// </summary>
            ShortTerm_5Minutes = 300,
            /// <summary>
            /// 10 Minutes.
            /// </summary>
            MediumTerm_10Minutes = 600,
            /// <summary>
            /// 15 Minutes.
            /// </summary>
            MediumTerm_15Minutes = 900,
            /// <summary>
            /// 30 Minutes.
            /// </summary>
            MediumTerm_30Minutes = 1800,
            /// <summary>
            /// 1 Hour.
            /// </summary>
            MediumTerm_1Hour = 3600,
            /// <summary>
            /// 6 Hours.
            /// </summary>
            LongTerm_6Hours = 21600,
            /// <summary>
            /// 12 Hours.
            /// </summary>
            LongTerm_12Hours = 43200,
            /// <summary>
            /// 24 Hours.
            /// </summary>
            LongTerm_24Hours = 86400,
            /// <summary>
            /// 5 Minutes. i.e. 5 minutes from last access.
            /// </summary>
            SlidingExpiry_5Minutes = 300,
            /// <summary>
            /// 1 Hour. i.e. 1 hour from last access.
            /// </summary>
            SlidingExpiry_1Hour = 3600,
            /// <summary>
            /// 6 Hours. i.e. 6 hours from last access.
            /// </summary>
            SlidingExpiry_6Hours = 21600,
            /// <summary>
            /// 1 Hour. i.e. every hour.
            /// </summary>
            AbsoluteExpiry_1Hour = 3600,
            /// <summary>
            /// 6 Hours. i.e. Every 6 hours.
            /// </summary>
            AbsoluteExpiry_6Hours = 21600,
            /// <summary>
            /// 24 Hours. i.e. Every 24 Hours.
            /// </summary>
            AbsoluteExpiry_24Hours = 86400
        }
        /// <summary>
        /// Shared by every caller in the process; every read or write of it happens under
        /// CacheLock.
        /// </summary>
        private static Dictionary<string, CacheItem> Cache = new Dictionary<string, CacheItem>();
        private static object CacheLock = new object();

        /// <summary>
        /// Holds a cached value with its absolute expiry time in local clock time.
        /// </summary>
        private class CacheItem
        {

            private object _Value;//Cached value.
            private DateTime? _Expiration;//When this object expires from cache. Null if it never expires.
            public object Value
            {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                }
            }
            public DateTime? Expiration
            {
                get
                {
                    return _Expiration;
                }
                set
                {
                    _Expiration = value;
                }
            }


            public CacheItem(object value, DateTime? expiration)
            {
                Value = value;
                Expiration = expiration;
            }
        }

        /// <summary>
        /// Stores value under key, replacing any earlier entry; the result is always null.
        /// </summary>
        public static object SetCache(string key, object value, CacheExpiryTime expiration = CacheExpiryTime.ShortTerm_5Minutes)
        {
            lock (CacheLock)
            {
                // Expiration is fixed at write time as now plus the enum value in seconds, e.g.
                // ShortTerm_5Minutes stored at 10:00:00 expires at 10:05:00. NoExpiry (0) stores
                // null instead.
                var cacheItem = new CacheItem(value, expiration == CacheExpiryTime.NoExpiry ? null : DateTime.Now.AddSeconds((int)expiration));
                // Setting an existing key replaces its value and restarts its lifetime.
                if (Cache.ContainsKey(key))
                    Cache[key] = cacheItem;
                else
                    Cache.Add(key, cacheItem);

            }

            return null;
        }

        public static object GetCache(string key)
        {
            lock (CacheLock)
            {
                if (Cache.ContainsKey(key))
                {
                    CacheItem item = Cache[key];
                    // A null Expiration makes the "<" comparison false, so the null check keeps
                    // NoExpiry entries; an entry whose time has passed is removed here and null is
                    // returned, the same as a missing key.
                    if (DateTime.Now < item.Expiration || item.Expiration == null)
                        return item.Value;
                    Cache.Remove(key);
                }
            }
            return null;
        }

        /// <summary>
        /// Clear all variables in cache that contain keyContain in the name. May be used to clear client-specific data.
        /// </summary>
        /// <param name="keyContain">The string that the desired variables contain in the name.</param>
        public static void ClearCacheContainKey(string keyContain)
        {
            lock (CacheLock)
            {
                // Matching keys are collected first because removing from the dictionary while
                // enumerating its Keys would throw.
                var keysToRemove = new List<string>();
                foreach (string key in Cache.Keys)
                {
                    // Matching is case-sensitive and ordinal, so an empty keyContain matches and
                    // removes every entry.
                    if (key.Contains(keyContain))
                        keysToRemove.Add(key);
                }

                foreach (var key in keysToRemove)
                {
                    Cache.Remove(key);
                }
            }
        }
    }
}
