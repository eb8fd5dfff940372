// Stand-in for the synchronous Apache Thrift C# runtime: stream and TCP socket transports.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Thrift.Transport
{
    /// <summary>
    /// Carries only a message. Thrift's TTransportException also gives a type such as NotOpen,
    /// TimedOut or EndOfFile, which the server here cannot tell apart.
    /// </summary>
    public class TTransportException : TException
    {
        public TTransportException(string message) : base(message)
        {
        }
    }

    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }

        public abstract void Open();

        public abstract void Close();

        public abstract int Read(byte[] buf, int off, int len);

        public abstract void Write(byte[] buf, int off, int len);

        public abstract void Flush();

        /// <summary>Reads exactly len bytes; the end of the stream before that is an error.</summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            var got = 0;
            while (got < len)
            {
                var ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                {
                    throw new TTransportException("Cannot read, Remote side has closed");
                }
                got += ret;
            }
            return got;
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Hands the transport of an accepted connection to the server; null keeps it as it is.</summary>
    public class TTransportFactory
    {
        public virtual TTransport GetTransport(TTransport trans)
        {
            return trans;
        }
    }

    public class TStreamTransport : TTransport
    {
        protected Stream InputStream;
        protected Stream OutputStream;

        protected TStreamTransport()
        {
        }

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            InputStream = inputStream;
            OutputStream = outputStream;
        }

        public override bool IsOpen => true;

        public override void Open()
        {
        }

        public override void Close()
        {
            InputStream?.Close();
            InputStream = null;
            OutputStream?.Close();
            OutputStream = null;
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (InputStream == null)
            {
                throw new TTransportException("Cannot read from null inputstream");
            }
            return InputStream.Read(buf, off, len);
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (OutputStream == null)
            {
                throw new TTransportException("Cannot write to null outputstream");
            }
            OutputStream.Write(buf, off, len);
        }

        public override void Flush()
        {
            OutputStream?.Flush();
        }
    }

    public class TSocket : TStreamTransport
    {
        private readonly string _host;
        private readonly int _port;
        private readonly int _timeout;

        /// <summary>The client is made at once, so its timeouts can be set before Open.</summary>
        public TSocket(string host, int port, int timeout)
        {
            _host = host;
            _port = port;
            _timeout = timeout;
            InitSocket();
        }

        public TSocket(TcpClient client)
        {
            TcpClient = client;
            if (IsOpen)
            {
                InitStreams();
            }
        }

        public TcpClient TcpClient { get; private set; }

        /// <summary>Connected, and the peer has not closed its side (a readable socket with no data).</summary>
        public override bool IsOpen
        {
            get
            {
                if (TcpClient == null || !TcpClient.Connected) return false;
                try
                {
                    var socket = TcpClient.Client;
                    // Thrift's TSocket reports open whenever the client exists and is connected.
                    // This stub also treats a readable socket with no bytes waiting as closed by
                    // the peer.
                    return !(socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        private void InitSocket()
        {
            TcpClient = new TcpClient {ReceiveTimeout = _timeout, SendTimeout = _timeout};
        }

        private void InitStreams()
        {
            InputStream = TcpClient.GetStream();
            OutputStream = new BufferedStream(TcpClient.GetStream());
        }

        /// <summary>Connects within the timeout given to the constructor (0 waits as long as it takes).</summary>
        public override void Open()
        {
            if (IsOpen)
            {
                throw new TTransportException("Socket already connected");
            }
            if (TcpClient == null || TcpClient.Connected)
            {
                // a connection whose peer has closed is replaced by a new client
                Close();
                InitSocket();
            }
            var connect = TcpClient.BeginConnect(_host, _port, null, null);
            if (!connect.AsyncWaitHandle.WaitOne(_timeout > 0 ? _timeout : -1))
            {
                Close();
                throw new TTransportException("Connect timed out");
            }
            try
            {
                TcpClient.EndConnect(connect);
            }
            catch (SocketException e)
            {
                Close();
                throw new TTransportException(e.Message);
            }
            InitStreams();
        }

        public override void Close()
        {
            base.Close();
            TcpClient?.Close();
            TcpClient = null;
        }
    }

    public abstract class TServerTransport
    {
        public abstract void Listen();

        public abstract TTransport Accept();

        public abstract void Close();
    }

    public class TServerSocket : TServerTransport
    {
        private readonly TcpListener _listener;
        private readonly int _clientTimeout;

        /// <summary>Each accepted connection reads with clientTimeout ms (0: no limit).</summary>
        public TServerSocket(IPAddress address, int port, int clientTimeout)
        {
            _listener = new TcpListener(address ?? IPAddress.Any, port);
            _clientTimeout = clientTimeout;
        }

        public override void Listen()
        {
            _listener.Start();
        }

        public override TTransport Accept()
        {
            try
            {
                var client = _listener.AcceptTcpClient();
                // Only the receive timeout is set. Thrift applies the client timeout through
                // TSocket.Timeout, which sets the send and receive timeouts alike.
                client.ReceiveTimeout = _clientTimeout;
                return new TSocket(client);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                throw new TTransportException(e.Message);
            }
        }

        public override void Close()
        {
            _listener.Stop();
        }
    }
}
