/*
 * Contract for building a report file: callers set the time window, step and chart or event flags,
 * may subscribe to OnProgress, then call Make with a target file name.
 */
using BrineMex.Model;
using System;

namespace BrineMex
{
    public interface IReportGenerator
    {
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Step { get; set; }
        public bool WithCharts { get; set; }
        public bool WithEvents { get; set; }

        public event EventHandler<ProgressEventArgs> OnProgress;

        int GetPagesCount();
        string GetReportDefaultFileName();
        void Make(string reportFileName);
    }
}
