using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Thrift.Protocol;
using Thrift.Server;
using Thrift.Transport;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Pos.Client.Tests
{
    /// <summary>Records every call that reaches the display's side of the contract.</summary>
    public class RecordingHandler : FbPosReportService.Iface
    {
        public readonly BlockingCollection<Tuple<string, object>> Calls = new BlockingCollection<Tuple<string, object>>();

        public void PosCashierReport(FbPosCashierReportDTO r) => Calls.Add(Tuple.Create("PosCashierReport", (object) r));
        public void PosSettlementReport(FbPosSettlementReportDTO r) => Calls.Add(Tuple.Create("PosSettlementReport", (object) r));
        public void PosMemberReport(FbPosMemberReportDTO r) => Calls.Add(Tuple.Create("PosMemberReport", (object) r));
        public void PosCurrentTimeReport(FbPosCurrentTimeReportDTO r) => Calls.Add(Tuple.Create("PosCurrentTimeReport", (object) r));
        public void PosDisplayImageReport(FbPosDisplayImageReportDTO r) => Calls.Add(Tuple.Create("PosDisplayImageReport", (object) r));
        public void PosConfigReport(FbPosConfigReportDTO r) => Calls.Add(Tuple.Create("PosConfigReport", (object) r));
        public bool PosPing() => true;
        public void PosIsOffLine(bool isOffLine) => Calls.Add(Tuple.Create("PosIsOffLine", (object) isOffLine));

        public Tuple<string, object> Next()
        {
            Xunit.Assert.True(Calls.TryTake(out var call, 15000), "no call reached the server");
            return call;
        }
    }

    /// <summary>A real Thrift server on 127.0.0.1, as the display runs it.</summary>
    public sealed class ThriftTestServer : IDisposable
    {
        public readonly RecordingHandler Handler = new RecordingHandler();
        public readonly int Port = FreePort();
        private readonly TServer _server;

        public ThriftTestServer(int clientTimeout = 100)
        {
            _server = new TSimpleServer(new FbPosReportService.Processor(Handler),
                new TServerSocket(IPAddress.Loopback, Port, clientTimeout), null, new TBinaryProtocol.Factory());
            new Thread(_server.Serve) {IsBackground = true}.Start();
            Thread.Sleep(200);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static T Decode<T>(byte[] data) where T : TBase, new()
        {
            var item = new T();
            item.Read(new TBinaryProtocol(new TStreamTransport(new MemoryStream(data), null)));
            return item;
        }

        public void Dispose() => _server.Stop();
    }
}
