/*
 * Computes the combined date span and message count of a report data source. It queries all sample
 * rows and all messages over an unbounded range, then widens one span to cover both.
 */
using System;
using System.Linq;

namespace BrineMex.Model
{
    public static class DataSourceExtentions
    {
        public static AnalyzeResult Analyze(this IReportDataSource source)
        {
            // Inverted sentinels let any real date replace them; MinDate still at MaxValue
            // afterwards means nothing was found.
            var result = new AnalyzeResult()
            {
                MaxDate = DateTime.MinValue,
                MinDate = DateTime.MaxValue,
                MessagesCount = 0
            };

            var dataItems = source.GetDataSaubItems(DateTime.MinValue, DateTime.MaxValue).OrderBy(i => i.Date);
            // Ordered by Date, so First and Last are the earliest and latest rows; both are null
            // when the source is empty.
            var interval = (First: dataItems.FirstOrDefault(), Last: dataItems.LastOrDefault());
            if (interval.First != null && interval.Last != null)
            {
                result.MinDate = interval.First.Date;
                result.MaxDate = interval.Last.Date;
            }

            // Messages are ordered by Id, not Date, so the dates used are those of the lowest and
            // highest Id.
            var msgs = source.GetMessages(DateTime.MinValue, DateTime.MaxValue).OrderBy(i => i.Id);
            var msgInterval = (First: msgs.FirstOrDefault(), Last: msgs.LastOrDefault(), Count: msgs.Count());
            if (msgInterval.First != null && msgInterval.Last != null)
            {
                // Widen the span, e.g. rows 10:00–12:00 and messages 09:30–11:00 give 09:30–12:00.
                result.MinDate = result.MinDate < msgInterval.First.Date ? result.MinDate : msgInterval.First.Date;
                result.MaxDate = result.MaxDate > msgInterval.Last.Date ? result.MaxDate : msgInterval.Last.Date;
                result.MessagesCount = msgInterval.Count;
            }

            // With no rows and no messages, both ends reset to MinValue and the count to zero.
            if (result.MinDate == DateTime.MaxValue)
            {
                result.MaxDate = DateTime.MinValue;
                result.MinDate = DateTime.MinValue;
                result.MessagesCount = 0;
            }

            return result;
        }
    }
}
