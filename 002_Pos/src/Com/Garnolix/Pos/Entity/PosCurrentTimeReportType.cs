/*
 * Shows or hides the current-time display: Visible is 1, Hidden is 2.
 */
using System.Diagnostics.CodeAnalysis;

namespace Com.Garnolix.Pos.Entity
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PosCurrentTimeReportType
    {
        // Visible
        Visible = 1, 
    
        // Hidden
        Hidden =2 
    }
}
