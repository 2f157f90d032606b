// Stand-in for the BlitzBit library's TCP client: takes over a connected socket; each message is a ushort packet id, an int length, then the payload.
using System;
using System.Net.Sockets;
using System.Threading;

namespace BlitzBit
{
    public class BlitClient : BlitChannel
    {
        TcpClient client;
        NetworkStream stream;
        readonly object sendLock = new object();

        public void Consign(TcpClient client, NetworkStream stream)
        {
            this.client = client;
            this.stream = stream;
            new Thread(Receive) { IsBackground = true }.Start();
        }

        public void Send(int packetId, byte[] data)
        {
            try
            {
                var frame = Frame(packetId, data, true);
                lock (sendLock) stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e) { Fail(e.Message); }
        }

        public void Close()
        {
            closed = true;
            client?.Close();
        }

        void Receive()
        {
            var header = new byte[6];
            try
            {
                while (true)
                {
                    stream.ReadExactly(header);
                    var data = new byte[BitConverter.ToInt32(header, 2)];
                    stream.ReadExactly(data);
                    Dispatch(BitConverter.ToUInt16(header, 0), data);
                }
            }
            catch (Exception e) { Fail(e.Message); }
        }
    }
}
