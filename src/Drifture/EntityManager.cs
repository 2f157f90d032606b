/*
 * Holds the live entities by id and runs their hooks: Tick on the client that simulates an
 * entity, UnlocalTick everywhere, SmotherTick once a second while a simulated entity is inside a
 * solid block.
 */
using System.Collections.Generic;
using UnityEngine;
using Torlelix.FloatingOrigin;

namespace Drifture
{
    public static class EntityManager
    {
        public static EntityInstancer instancer;
        public static Dictionary<ulong, EntityBehaviour> entities = new Dictionary<ulong, EntityBehaviour>();
        /// <summary>
        /// Counts down in seconds to the next smother check.
        /// </summary>
        static float smotherTimer = 1f;

        public static int Count { get { return entities.Count; } }

        public static void Spawn(ulong id, int type, bool local, Vector3 offsetPosition, Vector3 rotation, byte[] metaData)
        {
            // A repeated spawn for an id already held is ignored, so the existing object is kept.
            if (entities.ContainsKey(id))
                return;

            EntityBehaviour entity = instancer.CreateInstance(type, Origin.OffsetToUnity(offsetPosition), Quaternion.Euler(rotation));
            entity.entityId = id;
            entity.simulated = local;
            entity.gameObject.AddComponent<SyncToOrigin>();
            // The entity is in the table before its hooks run, in the order OnAwake,
            // OnMetaDataSet, OnSpawn.
            entities.Add(id, entity);
            entity.OnAwake();
            entity.OnMetaDataSet(metaData);
            entity.OnSpawn();
        }

        public static void Despawn(ulong id)
        {
            if (!entities.TryGetValue(id, out EntityBehaviour entity))
                return;

            // The entity leaves the table before OnDespawnShow runs and before its object is
            // destroyed.
            entities.Remove(id);
            entity.OnDespawnShow();
            Object.Destroy(entity.gameObject);
        }

        public static void Move(ulong id, Vector3 offsetPosition, Vector3 rotation)
        {
            // Positions relayed from the server do not overwrite an entity this client simulates
            // itself.
            if (!entities.TryGetValue(id, out EntityBehaviour entity) || entity.simulated)
                return;

            entity.transform.position = Origin.OffsetToUnity(offsetPosition);
            entity.transform.eulerAngles = rotation;
        }

        public static void SetOwner(ulong id, bool local)
        {
            if (entities.TryGetValue(id, out EntityBehaviour entity))
                entity.simulated = local;
        }

        public static void Attack(ulong id, int damage, string sender)
        {
            if (!entities.TryGetValue(id, out EntityBehaviour entity))
                return;

            // Only the simulating client applies the attack, so it is applied once; every client
            // shows it.
            if (entity.simulated)
                entity.OnAttack(damage, sender);
            entity.OnAttackShow(damage, sender);
        }

        public static void Interact(ulong id, string sender)
        {
            if (entities.TryGetValue(id, out EntityBehaviour entity))
                entity.OnInteractShow(sender);
        }

        public static void Simulate()
        {
            smotherTimer -= Time.deltaTime;
            // With frames of 0.3 s, the timer reads 0.7, 0.4, 0.1 and then -0.2, so the check
            // fires on the fourth frame and the timer resets to 1.
            bool smother = smotherTimer < 0f;
            if (smother) smotherTimer = 1f;

            foreach (var entity in entities.Values)
            {
                if (entity.simulated)
                {
                    entity.Tick();
                    if (smother && InSolid(entity.transform.position))
                        entity.SmotherTick();
                }
                entity.UnlocalTick();
            }
        }

        static bool InSolid(Vector3 position)
        {
            // Each coordinate is rounded to the nearest block and shifted by Origin's world offset
            // before World.data is read; Argosy then gives that block's Solid flag.
            return Torlelix.Data.Blocks.Argosy.Get(Torlelix.Core.World.data[
                Mathf.RoundToInt(position.x) - Origin.worldX,
                Mathf.RoundToInt(position.y) - Origin.worldY,
                Mathf.RoundToInt(position.z) - Origin.worldZ]).Solid;
        }

        public static void Clear()
        {
            entities.Clear();
            // The next smother check after Clear comes a full second later.
            smotherTimer = 1f;
        }
    }
}
