// The game server stand-in: reads server.conf in its working folder, listens on TCP and UDP, writes `init`, answers the status ping and the join handshake, and runs the session packets for the world kept under WORLD_NAME.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BlitzBit;
using Bratevan.Compression;
using BufferSharp;

public static partial class Server
{
    static WorldStore world;
    static UdpClient udp;
    static int nextId;
    static readonly List<Session> sessions = new List<Session>();
    static readonly ConcurrentDictionary<string, bool> online = new ConcurrentDictionary<string, bool>();
    static readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static long start, saved;

    public static void Main()
    {
        var conf = new Dictionary<string, string>();
        foreach (var line in File.ReadAllLines("server.conf"))
            if (line.IndexOf('=') > 0) conf[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        world = new WorldStore(conf["WORLD_NAME"]);
        start = saved = BitConverter.ToInt64(world.Load("clock", "world") ?? new byte[8]);
        var address = IPAddress.Parse(conf["HOST_ADDRESS"]);
        var listener = new TcpListener(address, int.Parse(conf["HOST_TCP_PORT"]));
        listener.Start();
        udp = new UdpClient(new IPEndPoint(address, int.Parse(conf["HOST_UDP_PORT"])));
        File.WriteAllText("init", "");
        Console.Error.WriteLine($"Server for {conf["WORLD_NAME"]} on TCP {conf["HOST_TCP_PORT"]}, UDP {conf["HOST_UDP_PORT"]}");
        new Thread(() => { while (true) { var client = listener.AcceptTcpClient(); new Thread(() => Greet(client)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        new Thread(ReceiveUdp) { IsBackground = true }.Start();
        while (true)
        {
            while (work.TryDequeue(out var action)) Guard(action);
            foreach (var session in sessions.ToArray()) Guard(session.tcp.RunCallBacks);
            if ((long)Seconds() != saved) world.Save("clock", "world", BitConverter.GetBytes(saved = (long)Seconds()));
            Thread.Sleep(2);
        }
    }

    // The world's clock in seconds, one clock unit each, going on from the one kept under WORLD_NAME.
    static double Seconds() => start + clock.Elapsed.TotalSeconds;

    static void Guard(Action action)
    {
        try { action(); }
        catch (Exception e) { Console.Error.WriteLine(e); }
    }

    static void Greet(TcpClient client)
    {
        string reserved = null;
        try
        {
            var stream = client.GetStream();
            int mode = stream.ReadByte();
            if (mode == 0)
            {
                var status = new BufferBuilder();
                status.Append(online.Count);
                status.Append(world.Icon());
                SendRaw(stream, status.ToArray());
                stream.ReadByte();
            }
            if (mode != 1) { client.Close(); return; }
            var hello = new BlitPacket(RecvRaw(stream));
            var session = new Session { name = hello.GetString(), skinHash = hello.GetString(), id = Interlocked.Increment(ref nextId), tcp = new BlitClient { useCallBacks = true } };
            var reply = new BlitPacket();
            if (!online.TryAdd(session.name, true))
            {
                reply.Append(-1);
                reply.Append("Username taken!");
                reply.Append($"A player named {session.name} is already on this server.");
                SendRaw(stream, reply.ToArray());
                stream.ReadByte();
                client.Close();
                return;
            }
            reserved = session.name;
            int wantSkin = world.Load("skin", session.skinHash) == null ? 1 : 0;
            reply.Append(wantSkin);
            reply.Append(world.Load("player", session.name) ?? new byte[0]);
            reply.Append(session.id);
            SendRaw(stream, reply.ToArray());
            if (wantSkin == 1)
            {
                world.Save("skin", session.skinHash, RecvRaw(stream));
                stream.WriteByte(1);
            }
            if (stream.ReadByte() != 1) throw new IOException("Handshake not confirmed");
            session.tcp.onError = message => Leave(session);
            Listen(session);
            session.tcp.Consign(client, stream);
            work.Enqueue(() => Join(session));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("Handshake failed: " + e.Message);
            if (reserved != null) online.TryRemove(reserved, out _);
            client.Close();
        }
    }

    static byte[] RecvRaw(NetworkStream stream)
    {
        var length = new byte[2];
        stream.ReadExactly(length);
        var data = new byte[BitConverter.ToUInt16(length)];
        stream.ReadExactly(data);
        return data;
    }

    static void SendRaw(NetworkStream stream, byte[] data)
    {
        var frame = new byte[data.Length + 2];
        BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 2), (ushort)data.Length);
        data.CopyTo(frame, 2);
        stream.Write(frame);
    }

    static void Join(Session session)
    {
        foreach (var other in sessions)
        {
            session.tcp.Send(1, Packet(other.name, other.skinHash).ToArray());
            other.tcp.Send(1, Packet(session.name, session.skinHash).ToArray());
        }
        sessions.Add(session);
        JoinEntities(session);
        Console.Error.WriteLine(session.name + " joined");
    }

    static void Leave(Session session)
    {
        if (!sessions.Remove(session)) return;
        online.TryRemove(session.name, out _);
        session.tcp.Close();
        Broadcast(2, Packet(session.name).ToArray());
        LeaveEntities(session);
        Console.Error.WriteLine(session.name + " left");
    }

    static void Listen(Session session)
    {
        var tcp = session.tcp;
        tcp.AddPacket(0, data => { foreach (var other in sessions) if (other != session) other.tcp.Send(0, data); });
        tcp.AddPacket(3, data => EditBlock(session, data, 7));
        tcp.AddPacket(4, data => EditBlock(session, data, 9));
        tcp.AddPacket(5, data =>
        {
            var request = new BlitPacket(data);
            int x = request.GetInt32(), y = request.GetInt32(), z = request.GetInt32();
            tcp.Send(6, Packet(x, y, z, world.Chunk(x, y, z)).ToArray());
        });
        tcp.AddPacket(8, data =>
        {
            string hash = new BlitPacket(data).GetString();
            tcp.Send(40, Packet(hash, world.Load("skin", hash) ?? new byte[0]).ToArray());
        });
        tcp.AddPacket(22, data =>
        {
            double seconds = Seconds();
            tcp.Send(23, Packet((float)(seconds % 1440), (int)(seconds / 1440)).ToArray());
        });
        tcp.AddPacket(24, data => OpenStore(tcp, data, "chest", 25, GZipCompression.Compress(new byte[64])));
        tcp.AddPacket(30, data => OpenStore(tcp, data, "furnace", 29, new byte[0]));
        tcp.AddPacket(26, data => SaveStore(data, "chest"));
        tcp.AddPacket(31, data => SaveStore(data, "furnace"));
        tcp.AddPacket(27, data => Broadcast(28, Packet(session.name + ": " + new BlitPacket(data).GetString()).ToArray()));
        tcp.AddPacket(32, data => tcp.Send(28, Packet("Unknown command: " + new BlitPacket(data).GetString()).ToArray()));
        tcp.AddPacket(33, data => world.Save("player", session.name, data));
        tcp.AddPacket(34, data =>
        {
            var hit = new BlitPacket(data);
            string victim = hit.GetString();
            sessions.Find(s => s.name == victim)?.tcp.Send(35, Packet(session.name, victim, hit.GetInt32()).ToArray());
        });
        ListenEntities(session);
        tcp.AddPacket(36, data => Broadcast(37, data));
        tcp.AddPacket(38, data => Broadcast(39, data));
    }

    static void EditBlock(Session session, byte[] data, int relayId)
    {
        var edit = new BlitPacket(data);
        world.Edit(edit.GetInt32(), edit.GetInt32(), edit.GetInt32(), edit.GetUInt16());
        foreach (var other in sessions) if (other != session) other.tcp.Send(relayId, data);
    }

    static void OpenStore(BlitClient tcp, byte[] data, string kind, int replyId, byte[] empty)
    {
        var request = new BlitPacket(data);
        int x = request.GetInt32(), y = request.GetInt32(), z = request.GetInt32();
        tcp.Send(replyId, Packet(x, y, z, world.Load(kind, $"{x}_{y}_{z}") ?? empty).ToArray());
    }

    static void SaveStore(byte[] data, string kind)
    {
        var request = new BlitPacket(data);
        world.Save(kind, $"{request.GetInt32()}_{request.GetInt32()}_{request.GetInt32()}", request.GetByteArray());
    }

    static void ReceiveUdp()
    {
        while (true)
        {
            try
            {
                IPEndPoint from = null;
                var datagram = udp.Receive(ref from);
                if (BitConverter.ToUInt16(datagram, 0) == 0) work.Enqueue(() => RelayUdpPosition(from, datagram));
            }
            catch (Exception e) { Console.Error.WriteLine("UDP: " + e.Message); }
        }
    }

    static void RelayUdpPosition(IPEndPoint from, byte[] datagram)
    {
        string name = new BlitPacket(datagram[2..]).GetString();
        var sender = sessions.Find(s => s.name == name);
        if (sender == null) return;
        sender.udp = from;
        foreach (var other in sessions)
            if (other != sender)
            {
                if (other.udp != null) udp.Send(datagram, datagram.Length, other.udp);
                else other.tcp.Send(0, datagram[2..]);
            }
    }

    static void Broadcast(int id, byte[] data)
    {
        foreach (var session in sessions) session.tcp.Send(id, data);
    }

    static BlitPacket Packet(params object[] values)
    {
        var packet = new BlitPacket();
        foreach (var value in values)
        {
            if (value is string text) packet.Append(text);
            else if (value is int number) packet.Append(number);
            else if (value is float real) packet.Append(real);
            else if (value is ulong id) packet.Append(id);
            else packet.Append((byte[])value);
        }
        return packet;
    }
}
