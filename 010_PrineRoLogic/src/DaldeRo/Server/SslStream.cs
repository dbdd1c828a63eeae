using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;

namespace PrineRo.Logic.DaldeRo.Server
{
    internal static class SslStream
    {
        public static System.Net.Security.SslStream Create(TcpClient tcpClient)
        {
            // Passing false ties the TcpClient's network stream lifetime to this SslStream:
            // disposing the SslStream also closes the underlying socket stream.
            var stream = new System.Net.Security.SslStream(
                tcpClient.GetStream(),
                false);

            var certificate = new X509Certificate2(
                Convert.FromBase64String(Resources.AgentConnectionString),
                string.Empty,
                X509KeyStorageFlags.MachineKeySet);
            
            // Blocks until the handshake completes; only TLS 1.2 is accepted, no client
            // certificate is requested, and certificate revocation is checked. A failed handshake
            // throws before any stream is returned.
            stream.AuthenticateAsServer(
                certificate,
                false,
                SslProtocols.Tls12,
                true);

            return stream;
        }
    }
}
