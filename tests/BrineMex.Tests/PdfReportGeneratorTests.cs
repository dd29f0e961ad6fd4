/*
 * Runs Make end to end on 150 minutes of readings with one-hour steps. It checks the page count
 * reported by the generator, the page count of the saved PDF, and the progress events.
 */
using BrineMex.Model;
using PdfSharpCore.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BrineMex.Tests
{
    public class PdfReportGeneratorTests
    {
        [Fact]
        public void Make_WritesOnePagePerStepAndReportsEach()
        {
            var start = new DateTime(2026, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            var source = new MemoryDataSource();
            for (var t = 0; t <= 150; t += 10)
            {
                // Pressure is null at every multiple of 20 minutes (0, 20, …, 140), so its chart
                // has to skip the missing readings.
                source.Items.Add(new DataSaubReport { Date = start.AddMinutes(t), Pressure = t % 20 == 0 ? null : t });
            }
            // At 70 minutes this message falls in the second page's slice.
            source.Messages.Add(new MessageReport { Id = 1, Date = start.AddMinutes(70), Text = "Connection" });
            var generator = new PdfReportGenerator(source) { Begin = start, End = start.AddMinutes(150), Step = TimeSpan.FromHours(1), WithCharts = true, WithEvents = true };
            var progress = new List<ProgressEventArgs>();
            generator.OnProgress += (sender, e) => progress.Add(e);
            var file = Path.GetTempFileName();

            generator.Make(file);

            // 150 minutes divided by 60 is 2.5, which rounds up to 3 pages.
            Assert.Equal(3, generator.GetPagesCount());
            Assert.Equal(3, PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount);
            Assert.Equal(3, progress.Count);
            // The last event comes from the third page, and (2 + 1f) / 3 makes its progress
            // exactly 1.
            Assert.Equal((3, 3, 1f), (progress[2].CurrentPage, progress[2].TotalPages, progress[2].Progress));
            File.Delete(file);
        }
    }
}
