/*
 * In-memory IReportDataSource for tests: callers fill Items and Messages directly, both queries
 * filter them with inclusive date bounds, and the well info is a fresh default object.
 */
using BrineMex.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineMex.Tests
{
    public class MemoryDataSource : IReportDataSource
    {
        public List<DataSaubReport> Items { get; } = new List<DataSaubReport>();
        public List<MessageReport> Messages { get; } = new List<MessageReport>();

        public AnalyzeResult Analyze() => DataSourceExtentions.Analyze(this);

        public WellInfoReport GetWellInfo() => new WellInfoReport();

        /// <summary>
        /// Both ends are inclusive, in the same way as in the example source.
        /// </summary>
        public IQueryable<MessageReport> GetMessages(DateTime begin, DateTime end)
            => Messages.Where(m => m.Date >= begin && m.Date <= end).AsQueryable();

        public IQueryable<DataSaubReport> GetDataSaubItems(DateTime begin, DateTime end)
            => Items.Where(i => i.Date >= begin && i.Date <= end).AsQueryable();
    }
}
