// Part of the game server stand-in: one joined player: its TCP session, the UDP address it last sent from and its last position (for the entities).
using System.Net;
using System.Numerics;
using BlitzBit;

public class Session
{
    public string name;
    public string skinHash;
    public int id;
    public BlitClient tcp;
    public IPEndPoint udp;
    public Vector3? position;
}
