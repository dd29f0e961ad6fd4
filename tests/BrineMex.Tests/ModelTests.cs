/*
 * Checks the model helpers: Analyze merging readings with messages, the Unix timestamp
 * conversions, and moving values between UTC and a well's fixed offset in hours.
 */
using BrineMex.Model;
using System;
using Xunit;

namespace BrineMex.Tests
{
    public class ModelTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void Analyze_MergesReadingsAndMessages()
        {
            var source = new MemoryDataSource();
            var empty = source.Analyze();
            // An empty source gives MinValue for both dates and a count of zero rather than
            // throwing.
            Assert.Equal((DateTime.MinValue, DateTime.MinValue, 0L), (empty.MinDate, empty.MaxDate, empty.MessagesCount));

            source.Messages.Add(new MessageReport { Id = 1, Date = Start });
            source.Messages.Add(new MessageReport { Id = 2, Date = Start.AddHours(1) });
            var messagesOnly = source.Analyze();
            Assert.Equal((Start, Start.AddHours(1), 2L), (messagesOnly.MinDate, messagesOnly.MaxDate, messagesOnly.MessagesCount));

            // Readings at 0.5 h and 2 h widen the range to 2 h, while MessagesCount stays at 2
            // because it counts only messages.
            source.Items.Add(new DataSaubReport { Date = Start.AddHours(0.5) });
            source.Items.Add(new DataSaubReport { Date = Start.AddHours(2) });
            var merged = source.Analyze();
            Assert.Equal((Start, Start.AddHours(2), 2L), (merged.MinDate, merged.MaxDate, merged.MessagesCount));
        }

        [Fact]
        public void TimeStamp_NullIsEpochAndRoundTrips()
        {
            // A null timestamp maps to the Unix epoch.
            Assert.Equal(DateTime.UnixEpoch, Extensions.FromTimeStamp(null));
            Assert.Equal(Start, Extensions.FromTimeStamp(1772352000));
            Assert.Equal(1772352000, Start.ToTimeStamp());
        }

        [Fact]
        public void TimeZoneOffset_UtcGoesToWellTimeAndBack()
        {
            // A +5 hour offset turns 08:00 UTC into 13:00 well time.
            var local = Start.ToTimeZoneOffsetHours(5);

            Assert.Equal(new DateTime(2026, 3, 1, 13, 0, 0), local);
            // Converting the result a second time leaves it unchanged.
            Assert.Equal(local, local.ToTimeZoneOffsetHours(5));
            Assert.Equal(Start, local.FromTimeZoneOffsetHours(5));
            Assert.Equal(DateTimeKind.Utc, local.FromTimeZoneOffsetHours(5).Kind);

            // TZ is switched to a zone with a different offset and the cache is cleared so that
            // ToLocalTime uses the new zone. The finally block restores both so later tests run in
            // the original zone.
            var tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                // The assertion expects a Local-kind value to be taken at its UTC instant, 08:00,
                // with 5 hours then subtracted, giving 03:00 UTC whatever the machine's zone is.
                Assert.Equal(Start.AddHours(-5), Start.ToLocalTime().FromTimeZoneOffsetHours(5));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }
    }
}
