using BrineMex.Model;
using System;
using Xunit;

namespace BrineMex.Tests
{
    public class ModelTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void Analyze_MergesReadingsAndMessagesRange()
        {
            var source = new MemoryDataSource();
            source.Items.Add(new DataSaubReport { Date = Start.AddHours(1) });
            source.Items.Add(new DataSaubReport { Date = Start.AddHours(2) });
            source.Messages.Add(new MessageReport { Id = 1, Date = Start });
            source.Messages.Add(new MessageReport { Id = 2, Date = Start.AddHours(1.5) });

            var result = source.Analyze();

            Assert.Equal(Start, result.MinDate);
            Assert.Equal(Start.AddHours(2), result.MaxDate);
            Assert.Equal(2, result.MessagesCount);

            source.Messages.Add(new MessageReport { Id = 3, Date = Start.AddHours(3) });
            Assert.Equal(Start.AddHours(3), source.Analyze().MaxDate);
        }

        [Fact]
        public void Analyze_MessagesWithoutReadings()
        {
            var source = new MemoryDataSource();
            source.Messages.Add(new MessageReport { Id = 1, Date = Start });
            source.Messages.Add(new MessageReport { Id = 2, Date = Start.AddHours(1) });

            var result = source.Analyze();

            Assert.Equal(Start, result.MinDate);
            Assert.Equal(Start.AddHours(1), result.MaxDate);
            Assert.Equal(2, result.MessagesCount);
        }

        [Fact]
        public void Analyze_EmptySourceGivesMinValue()
        {
            var result = new MemoryDataSource().Analyze();

            Assert.Equal(DateTime.MinValue, result.MinDate);
            Assert.Equal(DateTime.MinValue, result.MaxDate);
            Assert.Equal(0, result.MessagesCount);
        }

        [Fact]
        public void TimeStamp_NullIsEpochAndRoundTrips()
        {
            Assert.Equal(DateTime.UnixEpoch, Extensions.FromTimeStamp(null));
            Assert.Equal(Start, Extensions.FromTimeStamp(Start.ToTimeStamp()));
            Assert.Equal(1772352000, Start.ToTimeStamp());
        }

        [Fact]
        public void TimeZoneOffset_UtcGoesToWellTimeAndBack()
        {
            var local = Start.ToTimeZoneOffsetHours(5);

            Assert.Equal(new DateTime(2026, 3, 1, 13, 0, 0), local);
            Assert.Equal(DateTimeKind.Unspecified, local.Kind);
            Assert.Equal(Start, local.FromTimeZoneOffsetHours(5));
            Assert.Equal(DateTimeKind.Utc, local.FromTimeZoneOffsetHours(5).Kind);
            Assert.Equal(local, local.ToTimeZoneOffsetHours(5));
        }
    }
}
