/*
 * Builds an in-memory source of synthetic drilling readings and messages, asks it for the time
 * range its data covers, and renders a PDF over that whole range in one-hour pages. Main calls
 * Analyze first because the generator's Begin and End come from the analysed minimum and maximum
 * dates. It subscribes to OnProgress before Make so each finished page is printed to the console.
 * The output path is the first argument, or else a name built from the well info and the range.
 */
using BrineMex.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineMex.Example
{
    /// <summary>
    /// The caller's own data source: two and a half hours of readings and a few messages.
    /// </summary>
    public class SampleDataSource : IReportDataSource
    {
        private const int Start = 1772352000; // 2026-03-01 08:00 UTC
        private readonly List<DataSaubReport> items = new List<DataSaubReport>();
        private readonly List<MessageReport> messages = new List<MessageReport>();

        public SampleDataSource()
        {
            // One reading every 30 seconds from 0 to 9000 s inclusive gives 301 readings.
            for (var t = 0; t <= 9000; t += 30)
            {
                // The sine has a period of about 3770 s, so each curve swings through about 2.4
                // cycles over the run, while the two depths rise steadily from 2400 and 2398.
                var wave = Math.Sin(t / 600.0);
                items.Add(new DataSaubReport
                {
                    Date = Extensions.FromTimeStamp(Start + t),
                    WellDepth = 2400 + t / 300.0,
                    BitDepth = 2398 + t / 300.0 + wave,
                    BlockPosition = 12 + 8 * wave,
                    BlockSpeed = 40 + 10 * wave,
                    BlockSpeedSp = 50,
                    Pressure = 120 + 15 * wave,
                    PressureSp = 140,
                    AxialLoad = 8 + 2 * wave,
                    AxialLoadLimitMax = 12,
                    HookWeight = 80 - 2 * wave,
                    RotorTorque = 15 + 3 * wave,
                    RotorSpeed = 60 + 5 * wave,
                    Flow = 30 + wave
                });
            }
            var texts = new[] { "Drilling started", "Pressure above setpoint", "Connection", "Drilling resumed" };
            for (var i = 0; i < texts.Length; i++)
            {
                // Message i is placed 300 + i·2400 s after Start, that is at 300, 2700, 5100 and
                // 7500 s, all inside the span of the readings.
                messages.Add(new MessageReport { Id = i + 1, Date = Extensions.FromTimeStamp(Start + 300 + i * 2400), Text = texts[i], User = "driller", Category = "Info" });
            }
        }

        /// <summary>
        /// The shared helper merges the dates of readings and messages into one range.
        /// </summary>
        public AnalyzeResult Analyze() => DataSourceExtentions.Analyze(this);

        public WellInfoReport GetWellInfo() => new WellInfoReport { Customer = "Example Oil", Deposit = "North Field", Cluster = "12", Well = "1205", TimeZoneOffsetTotalHours = 5 };

        public IQueryable<MessageReport> GetMessages(DateTime begin, DateTime end) => messages.Where(m => m.Date >= begin && m.Date <= end).AsQueryable();

        /// <summary>
        /// Both bounds are inclusive, so a record lying exactly on the boundary between two pages
        /// is returned for both of them.
        /// </summary>
        public IQueryable<DataSaubReport> GetDataSaubItems(DateTime begin, DateTime end) => items.Where(i => i.Date >= begin && i.Date <= end).AsQueryable();
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var source = new SampleDataSource();
            var analysis = source.Analyze();
            Console.WriteLine($"Data from {analysis.MinDate:u} to {analysis.MaxDate:u}, {analysis.MessagesCount} messages");

            // Over 9000 s (2.5 h) of data, one-hour steps give 3 pages, and the last one covers
            // only 30 minutes.
            var generator = new PdfReportGenerator(source)
            {
                Begin = analysis.MinDate,
                End = analysis.MaxDate,
                Step = TimeSpan.FromHours(1),
                WithCharts = true,
                WithEvents = true
            };
            generator.OnProgress += (sender, e) => Console.WriteLine($"{e.Operation}: page {e.CurrentPage} of {e.TotalPages} ({e.Progress:P0})");
            var file = args.Length > 0 ? args[0] : generator.GetReportDefaultFileName();
            generator.Make(file);
            Console.WriteLine(file);
        }
    }
}
