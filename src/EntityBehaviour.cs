/*
 * Client-side body of an entity that Drifture keeps in sync. The client that simulates it runs
 * Tick and SmotherTick; every client runs the other hooks.
 */
using UnityEngine;

public class EntityBehaviour : MonoBehaviour
{
    public ulong entityId;
    public Transform head;
    public bool simulated;

    public bool InWater()
    {
        return Torlelix.Core.World.data[
            Mathf.RoundToInt(transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX,
            Mathf.RoundToInt(transform.position.y) - Torlelix.FloatingOrigin.Origin.worldY,
            Mathf.RoundToInt(transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ] == BlockId.Water;
    }

    public virtual void OnAwake() { }
    public virtual void OnSpawn() { }
    public virtual void Tick() { }
    public virtual void UnlocalTick() { }
    public virtual void SmotherTick() { }
    public virtual void OnInteractShow(object sender) { }
    public virtual void OnAttack(int damage, object sender) { }
    public virtual void OnAttackShow(int damage, object sender) { }
    public virtual void OnDespawnShow() { }
    public virtual byte[] MetaDataRequest() { return new byte[0]; }
    public virtual void OnMetaDataSet(byte[] metaData) { }
}
