// Part of the game server stand-in: one joined player, its TCP session and the UDP address it last sent from.
using System.Net;
using BlitzBit;

public class Session
{
    public string name;
    public string skinHash;
    public int id;
    public BlitClient tcp;
    public IPEndPoint udp;
}
