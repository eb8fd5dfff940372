/*
 * Contract for a report channel: Open with an endpoint, then PosReport, IsOpen and Close.
 */
using Com.Garnolix.Pos.Entity;

namespace Com.Garnolix.Pos.Client
{
    public interface IHkPosSdk
    {
        void PosReport(PosReportBaseEntity report);

        void Open(string endpoint);

        void Close();

        bool IsOpen();
    }
}
