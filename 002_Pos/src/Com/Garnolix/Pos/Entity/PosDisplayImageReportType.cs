/*
 * Image display state, with Close as 1 and Open as 2.
 */
using System.Diagnostics.CodeAnalysis;

namespace Com.Garnolix.Pos.Entity
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PosDisplayImageReportType
    {
        // Close
        Close = 1, 
    
        // Open
        Open = 2
    }
}
