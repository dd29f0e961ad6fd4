/*
 * Holds the overall date span and message count that the Analyze extension computes.
 */
using System;

namespace BrineMex.Model
{
    public class AnalyzeResult
    {
        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }    
        public long MessagesCount { get; set; }
    }
}
