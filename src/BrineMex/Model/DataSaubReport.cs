/*
 * Carries one timestamped row of readings for a report; every reading is nullable, so a missing
 * value stays distinct from zero.
 */
using System;

namespace BrineMex.Model
{
    public class DataSaubReport
    {
        /// <summary>
        /// Analyze orders these rows by Date to find the earliest and latest sample.
        /// </summary>
        public DateTime Date { get; set; }
        public int? Mode { get; set; }
        public double? WellDepth { get; set; }
        public double? BitDepth { get; set; }
        public double? BlockPosition { get; set; }
        public double? BlockSpeed { get; set; }
        public double? BlockSpeedSp { get; set; }
        public double? BlockSpeedSpDevelop { get; set; }
        public double? Pressure { get; set; }
        public double? PressureSp { get; set; }
        public double? AxialLoad { get; set; }
        public double? AxialLoadSp { get; set; }
        public double? AxialLoadLimitMax { get; set; }
        public double? HookWeight { get; set; }
        public double? RotorTorque { get; set; }
        public double? RotorTorqueSp { get; set; }
        public double? RotorSpeed { get; set; }
        public double? Flow { get; set; }
        public double? PressureSpDevelop { get; set; }
    }
}
