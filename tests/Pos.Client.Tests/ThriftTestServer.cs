/*
 * Hosts the display's Thrift report service on loopback in a background thread, so client tests
 * send to a real socket and every call lands in Handler. Decode reads Thrift binary bytes back
 * into a struct, and Dispose stops the server. The assembly attribute below turns off parallel
 * test runs, so two tests never use these servers and shared instances at once.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Thrift.Protocol;
using Thrift.Server;
using Thrift.Transport;
using Pos.Tests.Shared;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Pos.Client.Tests
{
    /// <summary>A real Thrift server on 127.0.0.1, as the display runs it.</summary>
    public sealed class ThriftTestServer : IDisposable
    {
        public readonly RecordingHandler Handler = new RecordingHandler();
        public readonly int Port;
        private readonly TServer _server;

        /// <summary>
        /// clientTimeout is the server socket's timeout in ms; a port of 0 picks a free loopback
        /// port.
        /// </summary>
        public ThriftTestServer(int clientTimeout = 100, int port = 0)
        {
            Port = port == 0 ? Loopback.FreePort() : port;
            _server = new TSimpleServer(new FbPosReportService.Processor(Handler),
                new TServerSocket(IPAddress.Loopback, Port, clientTimeout), null, new TBinaryProtocol.Factory());
            new Thread(_server.Serve) {IsBackground = true}.Start();
            // The pause gives Serve time to start listening before a test connects.
            Thread.Sleep(200);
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
