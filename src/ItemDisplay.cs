/*
 * Shows an item on one of two child renderers: a voxel model for things, or a block mesh for
 * anything else. When useCollider is set, it also turns on the collider that matches.
 */
using UnityEngine;

public class ItemDisplay : MonoBehaviour
{
    public ThingRenderer thingRenderer;
    public BlockRenderer blockRenderer;

    [Space]
    public bool useCollider;
    public BoxCollider blockCollider;
    public BoxCollider thingCollider;

    public void Render(ItemBase renderData)
    {
        // Clearing first hides both renderers and colliders, so only the branch chosen below ends
        // up visible.
        Clear();
        // A null or empty item leaves the display blank.
        if(renderData == null || renderData.IsNull)
        {
            Clear();
            return;
        }

        if(renderData.IsThing)
        {
            thingRenderer.gameObject.SetActive(true);
            thingRenderer.Render(renderData);

            if (useCollider)
                thingCollider.enabled = true;
        }
        else
        {
            blockRenderer.gameObject.SetActive(true);
            blockRenderer.Render(renderData.Id);

            if (useCollider)
                blockCollider.enabled = true;
        }
    }

    public void Clear()
    {
        thingRenderer.gameObject.SetActive(false);
        blockRenderer.gameObject.SetActive(false);
        // Switching off the light here keeps a previous thing's light from staying on after the
        // display changes or clears.
        thingRenderer.LightCallback();

        if (useCollider) 
        {
            blockCollider.enabled = false;
            thingCollider.enabled = false;
        }
    }
}
