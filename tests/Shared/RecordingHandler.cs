/*
 * Implements the display's report service by recording each report's name and argument in Calls,
 * which tests read in arrival order through Next or TryTake. PosPing records nothing; it sleeps
 * for PingDelay and answers true.
 */
using System;
using System.Collections.Concurrent;

namespace Pos.Tests.Shared
{
    /// <summary>Records every call that reaches the display's side of the Thrift contract.</summary>
    public class RecordingHandler : FbPosReportService.Iface
    {
        /// <summary>
        /// The BlockingCollection lets server threads add calls while a test blocks waiting for
        /// them.
        /// </summary>
        public readonly BlockingCollection<Tuple<string, object>> Calls = new BlockingCollection<Tuple<string, object>>();
        /// <summary>How long PosPing takes to answer, in ms.</summary>
        public int PingDelay;

        public void PosCashierReport(FbPosCashierReportDTO r) => Calls.Add(Tuple.Create("PosCashierReport", (object) r));
        public void PosSettlementReport(FbPosSettlementReportDTO r) => Calls.Add(Tuple.Create("PosSettlementReport", (object) r));
        public void PosMemberReport(FbPosMemberReportDTO r) => Calls.Add(Tuple.Create("PosMemberReport", (object) r));
        public void PosCurrentTimeReport(FbPosCurrentTimeReportDTO r) => Calls.Add(Tuple.Create("PosCurrentTimeReport", (object) r));
        public void PosDisplayImageReport(FbPosDisplayImageReportDTO r) => Calls.Add(Tuple.Create("PosDisplayImageReport", (object) r));
        public void PosConfigReport(FbPosConfigReportDTO r) => Calls.Add(Tuple.Create("PosConfigReport", (object) r));
        public bool PosPing()
        {
            System.Threading.Thread.Sleep(PingDelay);
            return true;
        }
        /// <summary>
        /// The offline flag is recorded, boxed, as the call's second item.
        /// </summary>
        public void PosIsOffLine(bool isOffLine) => Calls.Add(Tuple.Create("PosIsOffLine", (object) isOffLine));

        public Tuple<string, object> Next()
        {
            // If no call arrives within 15 s, the test fails with this message instead of blocking
            // forever.
            Xunit.Assert.True(Calls.TryTake(out var call, 15000), "no call reached the service");
            return call;
        }
    }
}
