/*
 * Gives the milliseconds elapsed since the Unix epoch in UTC, dropping any fraction of a
 * millisecond in the cast to long.
 */
using System;
using UnityEngine;

namespace Utils
{
    public class TimeController
    {
        private static readonly DateTime Jan1st1970 = new DateTime
            (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long CurrentTimeMillis()
        {
            return (long) (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }
    }
}
