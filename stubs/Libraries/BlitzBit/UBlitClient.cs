// Stand-in for the BlitzBit library's UDP client: one datagram per message, a ushort packet id, then the payload.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BlitzBit
{
    public class UBlitClient : BlitChannel
    {
        UdpClient udp;

        public void Setup(string address, int port)
        {
            var addresses = Dns.GetHostAddresses(address);
            var ip = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            udp = new UdpClient(ip.AddressFamily);
            udp.Connect(ip, port);
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public void Send(int packetId, byte[] data)
        {
            try
            {
                var frame = Frame(packetId, data, false);
                udp.Send(frame, frame.Length);
            }
            catch (Exception e) { Fail(e.Message); }
        }

        public void Close()
        {
            closed = true;
            udp?.Close();
        }

        void Receive()
        {
            while (!closed)
            {
                try
                {
                    IPEndPoint from = null;
                    var datagram = udp.Receive(ref from);
                    Dispatch(BitConverter.ToUInt16(datagram, 0), datagram[2..]);
                }
                catch (Exception e) { Fail(e.Message); }
            }
        }
    }
}
