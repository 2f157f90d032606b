/*
 * Entity messages, all over TCP as BlitPackets (x, y, z are offset/world coordinates, rotations
 * Euler degrees, owner a Network.clientId, -1 for none). The server assigns ulong ids counting up
 * from 1 and keeps each entity's type, owner, last position, rotation and metadata.
 * 10 create   C->S { i32 type; f32 x, y, z; bytes meta }: the server makes an entity with rotation
 *             (0, 0, 0) owned by the sender and sends 11 for it to every client, the sender too.
 * 11 spawn    S->C { u64 id; i32 type; i32 owner; f32 x, y, z; f32 rx, ry, rz; bytes meta }: also
 *             sent to a client that joins, for every live entity, with its last stored values;
 *             entities without owner then pass to that client (20 to all).
 * 12 delete   C->S { u64 id }: from any client; the server drops the entity and sends 13 to every
 *             client, the sender too; unknown ids are ignored.
 * 13 despawn  S->C { u64 id }
 * 14 position C->S { u64 id; f32 x, y, z; f32 rx, ry, rz }: about ten times a second from the
 *             owner; the server stores it and relays it unchanged to the other clients (S->C 14).
 * 15 metadata C->S { u64 id; bytes meta }: once a second from the owner; stored only.
 *             The server takes 14 and 15 only from the entity's current owner.
 * 16 attack   C->S { u64 id; i32 damage; str sender }: the server sends 17 with the same payload
 *             to every client, the sender too, if the entity exists.
 * 18 interact C->S { u64 id; str sender }: likewise sent on as 19 to every client.
 * 20 owner    S->C { u64 id; i32 owner }: to every client when an entity changes owner.
 * 21 player   C->S { f32 x, y, z }: the sender's position. The server keeps the last one per
 *             client. Each entity within 32 blocks of it whose owner is none or whose owner's last
 *             position is more than 64 blocks from the entity passes to the sender. When a client
 *             leaves, each entity it owned passes to the remaining client whose last position is
 *             nearest (none if no client is left).
 */
using System;
using BlitzBit;
using UnityEngine;

namespace Drifture
{
    public static class Submanager
    {
        static float posTimer, metaTimer;

        public static void Setup()
        {
            Network.tcpClient.AddPacket(11, OnSpawn);
            Network.tcpClient.AddPacket(13, e => EntityManager.Despawn(new BlitPacket(e).GetUInt64()));
            Network.tcpClient.AddPacket(14, OnPosition);
            Network.tcpClient.AddPacket(17, e =>
            {
                var p = new BlitPacket(e);
                EntityManager.Attack(p.GetUInt64(), p.GetInt32(), p.GetString());
            });
            Network.tcpClient.AddPacket(19, e =>
            {
                var p = new BlitPacket(e);
                EntityManager.Interact(p.GetUInt64(), p.GetString());
            });
            Network.tcpClient.AddPacket(20, e =>
            {
                var p = new BlitPacket(e);
                EntityManager.SetOwner(p.GetUInt64(), p.GetInt32() == Network.clientId);
            });
        }

        static void OnSpawn(byte[] e)
        {
            var p = new BlitPacket(e);
            ulong id = p.GetUInt64();
            int type = p.GetInt32();
            bool local = p.GetInt32() == Network.clientId;
            Vector3 pos = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());
            Vector3 rot = new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());
            EntityManager.Spawn(id, type, local, pos, rot, p.GetByteArray());
        }

        static void OnPosition(byte[] e)
        {
            var p = new BlitPacket(e);
            ulong id = p.GetUInt64();
            EntityManager.Move(id, new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle()), new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle()));
        }

        public static void Create(int type, Vector3 offsetPosition, byte[] metaData)
        {
            var p = new BlitPacket();
            p.Append(type);
            Append(p, offsetPosition);
            p.Append(metaData);
            Network.tcpClient.Send(10, p.ToArray());
        }

        public static void Delete(ulong id)
        {
            var p = new BlitPacket();
            p.Append(id);
            Network.tcpClient.Send(12, p.ToArray());
        }

        public static void Attack(ulong id, int damage, object sender)
        {
            var p = new BlitPacket();
            p.Append(id);
            p.Append(damage);
            p.Append(Convert.ToString(sender));
            Network.tcpClient.Send(16, p.ToArray());
        }

        public static void Interact(ulong id, object sender)
        {
            var p = new BlitPacket();
            p.Append(id);
            p.Append(Convert.ToString(sender));
            Network.tcpClient.Send(18, p.ToArray());
        }

        public static void SyncPlayerPosToServer(Vector3 offsetPosition)
        {
            var p = new BlitPacket();
            Append(p, offsetPosition);
            Network.tcpClient.Send(21, p.ToArray());
        }

        public static void Simulate()
        {
            posTimer -= Time.deltaTime;
            metaTimer -= Time.deltaTime;
            bool sendPos = posTimer < 0f, sendMeta = metaTimer < 0f;
            if (sendPos) posTimer = 0.1f;
            if (sendMeta) metaTimer = 1f;

            foreach (var entity in EntityManager.entities.Values)
            {
                if (!entity.simulated)
                    continue;

                if (sendPos)
                {
                    var p = new BlitPacket();
                    p.Append(entity.entityId);
                    Append(p, Torlelix.FloatingOrigin.Origin.UnityToOffset(entity.transform.position));
                    Append(p, entity.transform.eulerAngles);
                    Network.tcpClient.Send(14, p.ToArray());
                }

                if (sendMeta)
                {
                    var p = new BlitPacket();
                    p.Append(entity.entityId);
                    p.Append(entity.MetaDataRequest());
                    Network.tcpClient.Send(15, p.ToArray());
                }
            }
        }

        static void Append(BlitPacket p, Vector3 v)
        {
            p.Append(v.x);
            p.Append(v.y);
            p.Append(v.z);
        }

        public static void Clear()
        {
            posTimer = 0f;
            metaTimer = 0f;
        }
    }
}
