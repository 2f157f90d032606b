// Part of the game server stand-in: one live entity of src/Drifture as the server keeps it.
using System.Numerics;

public class Entity
{
    public ulong id;
    public int type;
    public int owner;
    public Vector3 position;
    public Vector3 rotation;
    public byte[] meta;
}
