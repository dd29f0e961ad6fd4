/*
 * Supplies well details, plus messages and sample rows within a date range, as queryables.
 */
using System;
using System.Linq;

namespace BrineMex.Model
{
    public interface IReportDataSource
    {
        /// <summary>
        /// When called as source.Analyze(), this instance method takes precedence over the
        /// same-named extension.
        /// </summary>
        AnalyzeResult Analyze();
        WellInfoReport GetWellInfo();
        IQueryable<MessageReport> GetMessages(DateTime begin, DateTime end);
        IQueryable<DataSaubReport> GetDataSaubItems(DateTime begin, DateTime end);
    }
}
