/*
 * Payload for OnProgress, carrying completion, the current operation name and the page position.
 */
using System;

namespace BrineMex.Model
{
    public class ProgressEventArgs : EventArgs
    {
        public float Progress { get; set; }
        public string Operation { get; set; }
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
    }
}
