// Part of the game server stand-in: the entity messages 10 to 21, as laid out at the top of src/Drifture/Submanager.cs.
using System.Collections.Generic;
using System.Numerics;
using BlitzBit;

public static partial class Server
{
    static ulong nextEntityId;
    static readonly Dictionary<ulong, Entity> entities = new Dictionary<ulong, Entity>();

    static void ListenEntities(Session session)
    {
        var tcp = session.tcp;
        tcp.AddPacket(10, data =>
        {
            var p = new BlitPacket(data);
            var entity = new Entity { id = ++nextEntityId, type = p.GetInt32(), owner = session.id, position = ReadVector(p), meta = p.GetByteArray() };
            entities[entity.id] = entity;
            Broadcast(11, Spawn(entity));
        });
        tcp.AddPacket(12, data => { if (entities.Remove(new BlitPacket(data).GetUInt64())) Broadcast(13, data); });
        tcp.AddPacket(14, data =>
        {
            var p = new BlitPacket(data);
            if (!entities.TryGetValue(p.GetUInt64(), out var entity) || entity.owner != session.id) return;
            entity.position = ReadVector(p);
            entity.rotation = ReadVector(p);
            foreach (var other in sessions) if (other != session) other.tcp.Send(14, data);
        });
        tcp.AddPacket(15, data =>
        {
            var p = new BlitPacket(data);
            if (entities.TryGetValue(p.GetUInt64(), out var entity) && entity.owner == session.id) entity.meta = p.GetByteArray();
        });
        tcp.AddPacket(16, data => { if (entities.ContainsKey(new BlitPacket(data).GetUInt64())) Broadcast(17, data); });
        tcp.AddPacket(18, data => { if (entities.ContainsKey(new BlitPacket(data).GetUInt64())) Broadcast(19, data); });
        tcp.AddPacket(21, data =>
        {
            session.position = ReadVector(new BlitPacket(data));
            foreach (var entity in entities.Values)
            {
                if (entity.owner == session.id || Vector3.Distance(entity.position, session.position.Value) > 32) continue;
                var owner = sessions.Find(s => s.id == entity.owner);
                if (owner == null || owner.position.HasValue && Vector3.Distance(owner.position.Value, entity.position) > 64) SetOwner(entity, session.id);
            }
        });
    }

    static void JoinEntities(Session session)
    {
        foreach (var entity in entities.Values)
        {
            session.tcp.Send(11, Spawn(entity));
            if (entity.owner == -1) SetOwner(entity, session.id);
        }
    }

    static void LeaveEntities(Session session)
    {
        foreach (var entity in entities.Values)
        {
            if (entity.owner != session.id) continue;
            Session nearest = null;
            foreach (var other in sessions)
                if (nearest == null || Distance(other, entity) < Distance(nearest, entity)) nearest = other;
            SetOwner(entity, nearest?.id ?? -1);
        }
    }

    static float Distance(Session session, Entity entity)
    {
        return session.position.HasValue ? Vector3.Distance(session.position.Value, entity.position) : float.MaxValue;
    }

    static void SetOwner(Entity entity, int owner)
    {
        entity.owner = owner;
        Broadcast(20, Packet(entity.id, owner).ToArray());
    }

    static byte[] Spawn(Entity entity)
    {
        return Packet(entity.id, entity.type, entity.owner, entity.position.X, entity.position.Y, entity.position.Z, entity.rotation.X, entity.rotation.Y, entity.rotation.Z, entity.meta).ToArray();
    }

    static Vector3 ReadVector(BlitPacket p)
    {
        return new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());
    }
}
