/*
 * Handles "/deliver" HTTP requests that carry POS display reports. The first path segment after
 * "/deliver" picks the report kind. The "data" parameter holds a Base64 string of a Thrift
 * binary-encoded DTO, which Read decodes while the request waits. The decoded DTO is returned at
 * once as the result, and the matching processor call is queued on a single background worker.
 * Reports therefore reach the processor in arrival order without holding up the response. PosPing
 * is answered on the request thread. A lock on the handler lets only one request through at a
 * time.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using Com.Garnolix.Pos.Concurrency;
using Com.Garnolix.Pos.Utils;
using Thrift.Protocol;
using Thrift.Transport;

namespace Com.Garnolix.Pos.Modules.AppHttpServer.Handlers
{
    public class DeliverRequestHandler : AbsAshxRequestHandler
    {
        #region Delegations

        /// <summary>
        /// Invoked when a queued task runs, not when the request arrives, so each report goes to
        /// whatever processor the supplier returns at that moment.
        /// </summary>
        public delegate FbPosReportService.ISync ProcessorSupplier();

        #endregion
        
        #region Initialize

        private readonly ProcessorSupplier _supplier;

        /// <summary>
        /// A single thread keeps queued reports in strict order. As a background thread it does not
        /// keep the process alive. The first request starts it.
        /// </summary>
        private readonly BackgroundConcurrencyWorker _worker =
            new BackgroundConcurrencyWorker(1, false, "工作线程", true);

        public DeliverRequestHandler(ProcessorSupplier supplier)
        {
            _supplier = supplier;
        }

        #endregion

        public override string Path => "/deliver";

        private const string PosCashierReport = "PosCashierReport";
        private const string PosSettlementReport = "PosSettlementReport";
        private const string PosMemberReport = "PosMemberReport";
        private const string PosCurrentTimeReport = "PosCurrentTimeReport";
        private const string PosDisplayImageReport = "PosDisplayImageReport";
        private const string PosConfigReport = "PosConfigReport";
        private const string PosPing = "PosPing";
        private const string PosIsOffLine = "PosIsOffLine";

        public override bool HandleRequest(string path, NameValueCollection paramCol,
            out object resultObj)
        {
            var lockTaken = false;
            try
            {
                // The lockTaken flag makes the finally block release only a lock that was actually
                // acquired.
                Monitor.Enter(this, ref lockTaken);

                // Only the first call starts the thread; later calls return at once.
                _worker.Start();

                // For example, "/deliver/PosPing" lowercases to "/deliver/posping", loses
                // "/deliver" to become "/posping", and splits into ["posping"]. Every occurrence
                // of "/deliver" is removed, not just the leading one.
                var withoutPath = path.ToLowerInvariant()
                    .Replace(Path.ToLowerInvariant(), "");
                var pathDistribution =
                    withoutPath.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);
                if (pathDistribution.Length == 0)
                {
                    // A path with no segment after "/deliver" throws here, and finally still
                    // releases the lock.
                    throw new ArgumentException();
                }

                var pathKey = pathDistribution[0];
                // A missing data parameter becomes an empty string, which Base64-decodes to zero
                // bytes.
                var content = paramCol["data"] ?? "";

                // The segment is already lowercase, and each comparison ignores case anyway.
                if (ObjectInvoker.EqualsIgnoreCase(
                    PosCashierReport, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Decoding happens on the request thread, so malformed data fails the request
                    // before anything is queued.
                    var posCashierReportDto = Read<FbPosCashierReportDTO>(content);
                    resultObj = posCashierReportDto;
                    _worker.EnqueueTask(() => _supplier().PosCashierReport(posCashierReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosSettlementReport, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    var posSettlementReportDto = Read<FbPosSettlementReportDTO>(content);
                    resultObj = posSettlementReportDto;
                    _worker.EnqueueTask(
                        () => _supplier().PosSettlementReport(posSettlementReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosMemberReport, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    var posMemberReportDto = Read<FbPosMemberReportDTO>(content);
                    resultObj = posMemberReportDto;
                    _worker.EnqueueTask(() => _supplier().PosMemberReport(posMemberReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosCurrentTimeReport, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    var posCurrentTimeReportDto = Read<FbPosCurrentTimeReportDTO>(content);
                    resultObj = posCurrentTimeReportDto;
                    _worker.EnqueueTask(
                        () => _supplier().PosCurrentTimeReport(posCurrentTimeReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(PosDisplayImageReport, pathKey,
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    var posDisplayImageReportDto = Read<FbPosDisplayImageReportDTO>(content);
                    resultObj = posDisplayImageReportDto;
                    _worker.EnqueueTask(
                        () => _supplier().PosDisplayImageReport(posDisplayImageReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosConfigReport, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    var posConfigReportDto = Read<FbPosConfigReportDTO>(content);
                    resultObj = posConfigReportDto;
                    _worker.EnqueueTask(() => _supplier().PosConfigReport(posConfigReportDto));
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosPing, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Calls the processor directly and returns its reply as the result.
                    resultObj = _supplier().PosPing();
                }
                else if (ObjectInvoker.EqualsIgnoreCase(
                    PosIsOffLine, pathKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Accepted with a null result and no call to the processor.
                    resultObj = null;
                }
                else
                {
                    // An unmatched segment throws, and finally still releases the lock.
                    throw new ArgumentException($"No handler for path: {path}");
                }

                return true;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Wraps the bytes in a read-only stream transport and lets the Thrift struct fill itself
        /// through the binary protocol. Invalid Base64 throws FormatException.
        /// </summary>
        private T Read<T>(string content) where T : TBase, new()
        {
            var binaryContent = Convert.FromBase64String(content);
            using (var memoryStream = new MemoryStream(binaryContent))
            {
                var receiver = new T();
                var transport = new TStreamTransport(memoryStream, null);
                receiver.Read(new TBinaryProtocol(transport));
                return receiver;
            }
        }
    }
}
