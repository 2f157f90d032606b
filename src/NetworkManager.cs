/*
 * Connects the client to a game server through a length-prefixed TCP handshake, then reuses that
 * socket as the game session and opens the UDP client. Setup must run before Start, because Start
 * hands the stream to tcpClient and sets up udpClient, and both are created in Setup. Stop closes
 * both. Any handshake failure stores a title and a message in Config.Runtime.Values and loads the
 * Error scene, where ErrorDisplay shows them. NetworkFunctions frames each message as a two-byte
 * length followed by the bytes. NetworkEvents sends TCP errors to the Error scene, while UDP
 * errors only log a warning.
 */
using BlitzBit;
using EigenschaftkeitClient;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Network
{
    public static BlitClient tcpClient;
    public static UBlitClient udpClient;
    public static int clientId;
    /// <summary>
    /// True from the start of a connection attempt until that attempt fails or Stop runs.
    /// </summary>
    public static bool Running;

    public static void Setup()
    {
        Running = false;

        tcpClient = new BlitClient();
        tcpClient.useCallBacks = true;
        // Callbacks are turned on so that connection errors reach NetworkEvents.OnError, which
        // switches to the Error scene.
        tcpClient.onError = NetworkEvents.OnError;

        udpClient = new UBlitClient();
        udpClient.useCallBacks = true;
        udpClient.onError = NetworkEvents.OnUdpError;
    }

    public static void Start()
    {
        Running = true;

        try
        {
            // ServerCard.On_Join sets the address and both ports before the Game scene loads;
            // WorldCard.On_Play sets only the address, to localhost.
            var client = new TcpClient(Config.Runtime.Values.ServerAddress, Config.Runtime.Values.ServerTcpPort);
            var networkStream = client.GetStream();

            // First, we response with a 1:
            NetworkFunctions.SendOne(networkStream, 1);

            // Now, we send our data.
            BlitPacket packet = new BlitPacket();
            // The handshake packet carries, in order, the username (or
            // Config.Prefix.DefaultUsername if none is saved), the local skin hash and the app
            // version.
            packet.Append((string)Settings.Get("Username", Config.Prefix.DefaultUsername));
            packet.Append(EigenschaftkeitDatabaseSortieren.GetLocalHash());
            packet.Append(Application.version);
            NetworkFunctions.Send(networkStream, packet.ToArray());

            // Now, we recv data!
            BlitPacket recvFirst = new BlitPacket(NetworkFunctions.Recv(networkStream));
            int status = recvFirst.GetInt32();

            // -1 means failed to connect -> Causes Error
            if (status == -1)
            {
                NetworkFunctions.SendOne(networkStream, 1);
                // On rejection the reply carries a title and then a message, which become the
                // Error scene's text; the byte just sent acknowledges the reply.
                Config.Runtime.Values.ErrorTitle = recvFirst.GetString();
                Config.Runtime.Values.ErrorContent = recvFirst.GetString();
                Running = false;
                SceneManager.LoadScene("Error");
                return;
            }
            // 1 Means we need to send our skin data..
            else if (status == 1)
            {
                byte[] data = EigenschaftkeitDatabaseSortieren.GetLocalData();
                NetworkFunctions.Send(networkStream, data);

                // We wait for confirmation.
                NetworkFunctions.RecvOne(networkStream);
            }

            // Confirm we recv metadata, send and recv data, and stop full play data transmission..
            NetworkFunctions.SendOne(networkStream, 1);
            // The rest of the first reply holds the player data as a byte array and then this
            // client's id, and they must be read in that order.
            PlayerDataManager.instance.SetPlayerData(recvFirst.GetByteArray());
            clientId = recvFirst.GetInt32();

            // The handshake's socket and stream carry the game session from here on; they are not
            // reopened.
            tcpClient.Consign(client, networkStream);
            udpClient.Setup(Config.Runtime.Values.ServerAddress, Config.Runtime.Values.ServerUdpPort);
            ChunkStream.Start();
        }
        catch (Exception err)
        {
            // Any exception during the handshake, such as a refused connection, ends here, and its
            // message is shown on the Error scene.
            Config.Runtime.Values.ErrorTitle = "Failed to Connect!";
            Config.Runtime.Values.ErrorContent = err.Message;
            Running = false;
            SceneManager.LoadScene("Error");
        }
    }

    public static void Stop()
    {
        Running = false;
        tcpClient.Close();
        udpClient.Close();
    }
}

public static class NetworkEvents
{
    public static void OnError(string message)
    {
        Config.Runtime.Values.ErrorTitle = "Connection lost!";
        Config.Runtime.Values.ErrorContent = message;
        SceneManager.LoadScene("Error");
    }

    public static void OnUdpError(string message)
    {
        Debug.LogWarning($" [Udp Error]: {message}");
    }

}

public static class NetworkFunctions
{
    public static void Send(NetworkStream stream, byte[] data)
    {
        // The frame is a two-byte length in the machine's byte order, then the payload; Recv reads
        // the same layout. For example, a 5-byte payload on a little-endian machine is preceded by
        // 05 00.
        stream.Write(BitConverter.GetBytes((ushort)data.Length), 0, 2);
        stream.Write(data, 0, data.Length);
    }

    public static byte[] Recv(NetworkStream stream)
    {
        // Reads the two-byte prefix, then the payload one byte at a time. For example, prefix
        // bytes 03 00 on a little-endian machine give len 3, followed by three single-byte reads.
        byte[] u16_len = new byte[2];
        stream.Read(u16_len, 0, 2);
        int len = BitConverter.ToUInt16(u16_len, 0);
        byte[] buffer = new byte[1];

        List<byte> result = new List<byte>();
        for (int i = 0; i < len; i++)
        {
            stream.Read(buffer, 0, 1);
            result.Add(buffer[0]);
        }
        return result.ToArray();
    }

    public static void SendOne(NetworkStream stream, byte data)
    {
        // Single bytes go without a length prefix, so both sides must expect a raw byte at that
        // point, as with the handshake acknowledgements.
        stream.Write(new byte[1] { data }, 0, 1);
    }

    public static byte RecvOne(NetworkStream stream)
    {
        byte[] data = new byte[1];
        stream.Read(data, 0, 1);
        return data[0];
    }
}
