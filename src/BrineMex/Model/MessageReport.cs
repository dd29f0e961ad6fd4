/*
 * One report message with its author and category; Analyze orders messages by Id.
 */
using System;

namespace BrineMex.Model
{
    public class MessageReport
    {
        public int Id { get; set; }
        
        public DateTime Date { get; set; }
        
        public string Text { get; set; }

        public string User { get; set; }
        
        public string Category { get; set; }
    }
}
