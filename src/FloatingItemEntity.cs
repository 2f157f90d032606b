/*
 * Keeps a dropped item in the world until the local player comes within collectRange, then adds it
 * to the inventory and deletes the entity. Its velocity, a grace delay and the serialized item
 * travel as metadata. MetaDataRequest writes these fields and OnMetaDataSet reads them back in the
 * same order, then renders the item and starts the grace countdown.
 */
using UnityEngine;
using BufferSharp;

public class FloatingItemEntity : EntityBehaviour
{
    private Rigidbody rbody;
    public ItemDisplay display;
    public float collectRange;
    private bool collected;

    /// <summary>
    /// Seconds that must pass before pickup is allowed.
    /// </summary>
    private float graceTimer;

    private ItemBase data;

    public override void OnAwake()
    {
        rbody = GetComponent<Rigidbody>();
    }

    public override void UnlocalTick()
    {
        if(graceTimer > 0)
        {
            graceTimer -= Time.deltaTime;
            return;
        }

        // Stops a second pickup from the same entity before the delete takes effect.
        if(collected)
            return;


        if((transform.position - PlayerRef.transform.position).magnitude < collectRange)
        {
            // A full inventory leaves the item where it is, so pickup is tried again on later
            // ticks.
            if(UnityEngine.Object.FindObjectOfType<StandardInventoryManager>(true).IsFull(data))
                return;

            UnityEngine.Object.FindObjectOfType<StandardInventoryManager>(true).AddInverse(data);
            DriftureManager.DeleteEntity(entityId);
            collected = true;
        }
    }

    public override byte[] MetaDataRequest()
    {
        BufferBuilder builder = new BufferBuilder();
        builder.Append(rbody.velocity.x);
        builder.Append(rbody.velocity.y);
        builder.Append(rbody.velocity.z);

        // Grace delay slot, always written as 0 here; OnMetaDataSet reads it into graceTimer.
        builder.Append(0f);

        builder.Append(data.Serialize());

        return builder.ToArray();
    }

    public override void OnMetaDataSet(byte[] e)
    {
        BufferBuilder builder = new BufferBuilder(e);
        rbody.velocity = new Vector3(builder.GetSingle(),
        builder.GetSingle(), builder.GetSingle());

        graceTimer = builder.GetSingle();

        data = new ItemBase();
        data.Deserialize(builder.GetByteArray());
        
        display.Render(data);
    }

    public override void OnDespawnShow()
    {
        ReverbAudioManager.Play3D("collect", transform.position);
    }
}
