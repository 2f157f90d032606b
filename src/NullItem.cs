/*
 * Gives this ThingItem the Id 404, the id ItemData also returns by default.
 */
using UnityEngine;

public class NullItem : ThingItem
{
    public override void SetId()
    {
        Id = 404;
    }
}
