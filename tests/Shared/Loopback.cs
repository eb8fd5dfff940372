/*
 * Finds a free loopback port: it binds a listener to port 0 so the system picks a port, reads that
 * port and releases it for a server to take.
 */
using System.Net;
using System.Net.Sockets;

namespace Pos.Tests.Shared
{
    /// <summary>Ports on 127.0.0.1 for the servers the tests start.</summary>
    public static class Loopback
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
