/*
 * Renders drilling readings and messages from an IReportDataSource into a PDF, one page per
 * Step-sized slice of the Begin to End range. Make computes the page count and, for each slice,
 * writes a header, then optionally one chart per group in Charts, then optionally the slice's
 * messages. It raises OnProgress after each page and saves the file only once every page is drawn.
 * Begin, End and Step must be set before GetPagesCount, GetReportDefaultFileName or Make is
 * called. The well's time zone offset changes only the displayed times, while data is queried with
 * the raw slice bounds.
 */
using BrineMex.Model;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineMex
{
    /// <summary>
    /// Writes the report as a PDF: one page for each Step from Begin, the last one cut at End.
    /// Times are shown in the well's local time.
    /// </summary>
    public class PdfReportGenerator : IReportGenerator
    {
        private const double Margin = 30;
        private const double ChartHeight = 52;
        private static readonly XFont Font = new XFont("DejaVu Sans", 8);
        /// <summary>
        /// Colours are picked by a value's position within its chart group, so no group in Charts
        /// may name more than three values.
        /// </summary>
        private static readonly XColor[] Colors = { XColors.Black, XColors.Red, XColors.Blue };

        /// <summary>
        /// One chart for each measured value, with the setpoints that belong to it.
        /// </summary>
        private static readonly string[][] Charts =
        {
            new[] { "WellDepth", "BitDepth" },
            new[] { "BlockPosition" },
            new[] { "BlockSpeed", "BlockSpeedSp", "BlockSpeedSpDevelop" },
            new[] { "Pressure", "PressureSp", "PressureSpDevelop" },
            new[] { "AxialLoad", "AxialLoadSp", "AxialLoadLimitMax" },
            new[] { "HookWeight" },
            new[] { "RotorTorque", "RotorTorqueSp" },
            new[] { "RotorSpeed" },
            new[] { "Flow" },
        };

        private readonly IReportDataSource dataSource;

        public PdfReportGenerator(IReportDataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Step { get; set; }
        public bool WithCharts { get; set; }
        public bool WithEvents { get; set; }

        public event EventHandler<ProgressEventArgs> OnProgress;

        public int GetPagesCount()
        {
            // With 150 minutes and a one-hour Step, 2.5 is rounded up to 3 pages. If End equals
            // Begin, the count is 0.
            return (int)Math.Ceiling((End - Begin) / Step);
        }

        public string GetReportDefaultFileName()
        {
            var well = dataSource.GetWellInfo();
            var offset = well.TimeZoneOffsetTotalHours;
            // The name is made of the cluster, the well and both range ends, with the ends shifted
            // into the well's local time.
            return $"{well.Cluster}_{well.Well}_{Begin.ToTimeZoneOffsetHours(offset):yyyy-MM-dd_HH-mm}_{End.ToTimeZoneOffsetHours(offset):yyyy-MM-dd_HH-mm}.pdf";
        }

        public void Make(string reportFileName)
        {
            var well = dataSource.GetWellInfo();
            var offset = well.TimeZoneOffsetTotalHours;
            var pages = GetPagesCount();
            using var document = new PdfDocument();
            for (var i = 0; i < pages; i++)
            {
                // All pages but the last end exactly one Step after they begin, and the last is
                // cut at End, so 150 minutes in one-hour steps gives slices of 0–60, 60–120 and
                // 120–150 minutes.
                var begin = Begin + Step * i;
                var end = i == pages - 1 ? End : begin + Step;
                var page = document.AddPage();
                using var gfx = XGraphics.FromPdfPage(page);
                var y = Margin;
                // Because y is raised by 12 before each draw, every call writes one line below the
                // previous one, and the charts and messages continue from the same y.
                void Line(string text) => gfx.DrawString(text, Font, XBrushes.Black, Margin, y += 12);

                Line($"Customer: {well.Customer}   Deposit: {well.Deposit}   Cluster: {well.Cluster}   Well: {well.Well}");
                Line($"{begin.ToTimeZoneOffsetHours(offset):dd.MM.yyyy HH:mm} - {end.ToTimeZoneOffsetHours(offset):dd.MM.yyyy HH:mm} (UTC{offset:+0.##;-0.##;+0})   Page {i + 1} of {pages}");
                if (WithCharts)
                {
                    var items = dataSource.GetDataSaubItems(begin, end).ToList();
                    foreach (var chart in Charts)
                    {
                        // Each chart starts 14 points below the bottom of the previous one, and
                        // the returned bottom feeds the next chart.
                        y = DrawChart(gfx, chart, items, begin, end, y + 14);
                    }
                }
                if (WithEvents)
                {
                    var messages = dataSource.GetMessages(begin, end).OrderBy(m => m.Date).ToList();
                    // This counts how many 12-point lines fit between y and the bottom margin,
                    // minus one kept for the summary line. A zero or negative room makes Take
                    // yield no messages.
                    var room = (int)((page.Height - Margin - y) / 12) - 1;
                    foreach (var message in messages.Take(room))
                    {
                        Line($"{message.Date.ToTimeZoneOffsetHours(offset):HH:mm:ss}  {message.Category}  {message.User}  {message.Text}");
                    }
                    if (messages.Count > room)
                    {
                        Line($"{messages.Count - room} more messages");
                    }
                }
                // Progress is the fraction of pages finished and reaches exactly 1 on the last
                // page.
                OnProgress?.Invoke(this, new ProgressEventArgs
                {
                    Progress = (i + 1f) / pages,
                    Operation = "Make",
                    CurrentPage = i + 1,
                    TotalPages = pages
                });
            }
            document.Save(reportFileName);
        }

        /// <summary>
        /// Draws the named values as lines over the slice, scaled to their common range, and
        /// returns the chart's bottom. Null values were not recorded and are skipped.
        /// </summary>
        private static double DrawChart(XGraphics gfx, string[] names, List<DataSaubReport> items, DateTime begin, DateTime end, double y)
        {
            // For each name, only readings whose property is not null are kept, as (Date, Value)
            // pairs. The cast unboxes the value, which fails for any property that is not a
            // double.
            var series = names
                .Select(n => typeof(DataSaubReport).GetProperty(n))
                .Select(p => items.Where(d => p.GetValue(d) != null).Select(d => (d.Date, Value: (double)p.GetValue(d))).ToList())
                .ToList();
            var values = series.SelectMany(s => s.Select(p => p.Value)).ToList();
            // DefaultIfEmpty makes a slice without values give 0 for both min and max instead of
            // throwing.
            var min = values.DefaultIfEmpty().Min();
            var max = values.DefaultIfEmpty().Max();
            var x = Margin;
            for (var s = 0; s < names.Length; s++)
            {
                // The labels run left to right, each in its series colour, and each is followed by
                // the measured width of its text.
                var label = (s == 0 ? "" : ", ") + names[s];
                gfx.DrawString(label, Font, new XSolidBrush(Colors[s]), x, y);
                x += gfx.MeasureString(label, Font).Width;
            }
            gfx.DrawString(values.Count == 0 ? "  no data" : $"  {min:0.##} .. {max:0.##}", Font, XBrushes.Black, x, y);

            var box = new XRect(Margin, y + 3, gfx.PageSize.Width - 2 * Margin, ChartHeight);
            gfx.DrawRectangle(XPens.LightGray, box);
            // A flat range (max equal to min) uses a span of 1 to avoid dividing by zero, which
            // puts every point on the bottom edge.
            var span = max > min ? max - min : 1;
            for (var s = 0; s < series.Count; s++)
            {
                var points = series[s]
                    .Select(p => new XPoint(box.Left + (p.Date - begin) / (end - begin) * box.Width, box.Bottom - (p.Value - min) / span * box.Height))
                    .ToArray();
                // A series with a single point draws no line.
                if (points.Length > 1)
                {
                    gfx.DrawLines(new XPen(Colors[s], 0.7), points);
                }
            }
            return box.Bottom;
        }
    }
}
