/*
 * Describes the well and its time zone; TimeZoneOffsetTotalHours is an hour count in the form the
 * offset extensions take.
 */
using System;

namespace BrineMex.Model
{
    public class WellInfoReport
    {
        public DateTime DrillingStartDate { get; set; }
        public string TimeZoneId { get; set; }
        public double TimeZoneOffsetTotalHours { get; set; }
        public string Well { get; set; }
        public string Cluster { get; set; }
        public string Customer { get; set; }
        public string Deposit { get; set; }
    }
}
