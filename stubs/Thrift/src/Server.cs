// Stand-in for the synchronous Apache Thrift C# runtime: a server that serves one connection
// after another on the calling thread until Stop.
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Server
{
    public abstract class TServer
    {
        protected readonly TProcessor Processor;
        protected readonly TServerTransport ServerTransport;
        protected readonly TTransportFactory TransportFactory;
        protected readonly TProtocolFactory ProtocolFactory;

        /// <summary>
        /// Takes one transport factory and one protocol factory, used for both input and output.
        /// Thrift's servers can also take separate input and output factories.
        /// </summary>
        protected TServer(TProcessor processor, TServerTransport serverTransport,
            TTransportFactory transportFactory, TProtocolFactory protocolFactory)
        {
            Processor = processor;
            ServerTransport = serverTransport;
            TransportFactory = transportFactory ?? new TTransportFactory();
            ProtocolFactory = protocolFactory ?? new TBinaryProtocol.Factory();
        }

        public abstract void Serve();

        public abstract void Stop();
    }

    public class TSimpleServer : TServer
    {
        private volatile bool _stop;

        public TSimpleServer(TProcessor processor, TServerTransport serverTransport,
            TTransportFactory transportFactory, TProtocolFactory protocolFactory)
            : base(processor, serverTransport, transportFactory, protocolFactory)
        {
        }

        public override void Serve()
        {
            ServerTransport.Listen();
            while (!_stop)
            {
                TTransport client;
                try
                {
                    client = ServerTransport.Accept();
                }
                catch (TTransportException)
                {
                    if (_stop) break;
                    continue;
                }

                var transport = TransportFactory.GetTransport(client);
                var protocol = ProtocolFactory.GetProtocol(transport);
                try
                {
                    while (!_stop && Processor.Process(protocol, protocol))
                    {
                    }
                }
                catch (TTransportException)
                {
                    // the client went away or stayed silent past its timeout
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Error occurred in processor: " + e);
                }
                finally
                {
                    transport.Close();
                }
            }
        }

        public override void Stop()
        {
            _stop = true;
            ServerTransport.Close();
        }
    }
}
