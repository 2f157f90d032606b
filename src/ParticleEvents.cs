/*
 * Sends and receives particle effects over TCP. Play writes a name and a position as packet 36,
 * and the handler registered by Setup reads packet 37 the same way.
 */
using BlitzBit;
using UnityEngine;

public static class ParticleEvents
{
    public static void Setup()
    {
        Network.tcpClient.AddPacket(37, e => {
            BlitPacket p = new BlitPacket(e);
            string pName = p.GetString();
            // Arguments are evaluated left to right, so the floats are read as x, y, z.
            Vector3 pos = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());

            ParticleSpawner.SpawnParticle(pName, pos);
        });
    }
}

public static class Particle
{
    public static void Play(string name, Vector3 location)
    {
        BlitPacket p = new BlitPacket();
        p.Append(name);
        p.Append(location.x);
        p.Append(location.y);
        p.Append(location.z);

        Network.tcpClient.Send(36, p.ToArray());
    }
}
