/*
 * Converts between DateTime and integer Unix timestamps in seconds, and shifts times between UTC
 * and a fixed offset in hours, using DateTimeKind to decide how a value is read.
 */
using System;

namespace System
{
    // Assumed timestamp:  UnixTime seconds
    // asumed datetime: UTC
    public static class Extensions
    {
        public static DateTime FromTimeStamp(int? timestamp)
        {
            // A null timestamp maps to 0, the epoch itself.
            return DateTime.UnixEpoch.AddSeconds(timestamp ?? 0);
        }
        public static int ToTimeStamp(this DateTime date)
        {
            // Local values are converted to UTC first; the int cast drops fractional seconds.
            return (int)date.ToUniversalTime().Subtract(DateTime.UnixEpoch).TotalSeconds;
        }
        public static DateTime ToTimeZoneOffsetHours(this DateTime date, double offset)
        {
            // Unspecified input is returned unchanged, as if already at the offset; e.g. 10:00 Utc
            // with offset 5 gives 15:00 Unspecified.
            return date.Kind switch
            {
                DateTimeKind.Utc => DateTime.SpecifyKind(date.AddHours(offset), DateTimeKind.Unspecified),
                DateTimeKind.Local => DateTime.SpecifyKind(date.ToUniversalTime().AddHours(offset), DateTimeKind.Unspecified),
                _ => date
            };
        }
        public static DateTime FromTimeZoneOffsetHours(this DateTime date, double offset)
        {
            // Inverse shift: 15:00 Unspecified with offset 5 becomes 10:00 Utc, while Utc input
            // passes through.
            return date.Kind switch
            {
                DateTimeKind.Utc => date,
                DateTimeKind.Local => DateTime.SpecifyKind(date.AddHours(-TimeZoneInfo.Local.BaseUtcOffset.TotalHours - offset), DateTimeKind.Utc),
                _ => DateTime.SpecifyKind(date.AddHours(-offset), DateTimeKind.Utc)
            };
        }
    }
}
