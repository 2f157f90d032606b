/*
 * Registers the server's answer to a skin request (packet 40: hash, skin data) and hands it to
 * EigenschaftkeitManager, which renders every player waiting for that hash.
 */
using BlitzBit;
using EigenschaftkeitClient;

public static class Skindex
{
    public static void Setup()
    {
        Network.tcpClient.AddPacket(40, (byte[] data) =>
        {
            BlitPacket packet = new BlitPacket(data);
            EigenschaftkeitManager.Receive(packet.GetString(), packet.GetByteArray());
        });
    }
}
