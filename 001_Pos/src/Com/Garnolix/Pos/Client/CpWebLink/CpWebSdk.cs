/*
 * Sends POS reports in the background. PosReport queues a task on a one-thread worker. That task
 * maps the entity to its DTO through PojoConverter and passes it, with a message name, to
 * CpWebClient.Send. Open must run first; before Open or after Close, reports are logged and
 * dropped. Errors during mapping or sending are logged and never reach the caller.
 */
using System;
using Com.Garnolix.Pos.Client.Biz;
using Com.Garnolix.Pos.Client.Concurrency;
using Com.Garnolix.Pos.Client.Logger;
using Com.Garnolix.Pos.Client.Utils;
using Com.Garnolix.Pos.Entity;
using Thrift.Protocol;

namespace Com.Garnolix.Pos.Client.CpWebLink
{
    public class CpWebSdk : IHkPosSdk
    {
        private static readonly object Obj = new object();

        private CpWebClient _transport;
        private BackgroundConcurrencyWorker _worker;

        private CpWebSdk()
        {
        }

        /// <summary>
        /// The constructor is private, so callers reach the object only through this property.
        /// </summary>
        public static CpWebSdk Instance => InstanceHelper<CpWebSdk>.Instance;

        public void PosReport(PosReportBaseEntity report)
        {
            if (!IsOpen())
            {
                this.Info("** CpWebSdk ** 未启动，请调用Open()方法启动");
                return;
            }

            // Returns before anything is sent. The single worker thread keeps reports in the order
            // they were queued.
            _worker.EnqueueTask(() => SendReport(report));
        }

        /// <summary>
        /// A null report throws at the GetType call below and ends in the catch, logged as a
        /// runtime error. _transport is read when the task runs, not when it was queued.
        /// </summary>
        private void SendReport(PosReportBaseEntity report)
        {
            try
            {
                this.Info($"SendRequest, {report.GetType().Name}");

                Tuple<string, TAbstractBase> pair;
                // The first case matching the runtime type wins. Each case returns a message name
                // and the DTO typed as TAbstractBase for the transport.
                switch (report)
                {
                    case PosDisplayImageReportEntity _:
                        pair = Tuple.Create("PosDisplayImageReport",
                            (TAbstractBase) PojoConverter.ConvertToFbPosDisplayImageReportDTO(
                                (PosDisplayImageReportEntity) report));
                        break;
                    case PosCashierReportEntity _:
                        pair = Tuple.Create("PosCashierReport",
                            (TAbstractBase) PojoConverter.ConvertToPosCashierReportDTO(
                                (PosCashierReportEntity) report));
                        break;
                    case PosSettlementReportEntity _:
                        pair = Tuple.Create("PosSettlementReport",
                            (TAbstractBase) PojoConverter.ConvertToFbPosSettlementReportDTO(
                                (PosSettlementReportEntity) report));
                        break;
                    case PosMemberReportEntity _:
                        pair = Tuple.Create("PosMemberReport",
                            (TAbstractBase) PojoConverter.ConvertToFbPosMemberReportDTO((PosMemberReportEntity) report));
                        break;
                    case PosCurrentTimeReportEntity _:
                        pair = Tuple.Create("PosCurrentTimeReport",
                            (TAbstractBase) PojoConverter.ConvertToFbPosCurrentTimeReportDTO(
                                (PosCurrentTimeReportEntity) report));
                        break;
                    case PosConfigReportEntity _:
                        pair = Tuple.Create("PosConfigReport",
                            (TAbstractBase) PojoConverter.ConvertToFbPosConfigReportDTO((PosConfigReportEntity) report));
                        break;
                    default:
                        // An empty name marks an unknown type for the check below, so nothing is
                        // sent for it.
                        pair = Tuple.Create(string.Empty, (TAbstractBase) null);
                        break;
                }

                if (string.IsNullOrEmpty(pair.Item1))
                {
                    this.Error($"Unsupported Report Type, {report.GetType().Name}");
                    return;
                }

                _transport.Send(pair.Item1, pair.Item2);
            }
            catch (Exception ex)
            {
                this.Error($"SendReport Runtime Error, {ex}");
            }
        }

        /// <summary>
        /// Creates a background worker with one thread, started at once, so reports go out one at a
        /// time and do not keep the process alive.
        /// </summary>
        public void Open(string endpoint)
        {
            _transport = new CpWebClient(endpoint);
            _worker = new BackgroundConcurrencyWorker(1, true, "CpWebSdk", true);
        }

        /// <summary>
        /// Nulling _transport first makes IsOpen false at once. Stop then drops any reports still
        /// queued.
        /// </summary>
        public void Close()
        {
            _transport = null;
            _worker?.Stop();
        }

        public bool IsOpen()
        {
            // Needs both parts: after Close, _worker is still set but _transport is null.
            return _transport != null && _worker != null;
        }
    }
}
