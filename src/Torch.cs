/*
 * Defines the Torch item with Id 8 and its ItemIndex data, which marks it as a light with range
 * 20. Hitting with a torch writes a torch block into the world and calls the hotbar's LowerItem.
 */
using Torlelix.Core;
using Torlelix.Data;
using UnityEngine;

public class Torch : ThingItem
{
    public override void SetId(){Id = 8;}
}

public class Torch_Data : ItemData
{
    public override ushort Id{get{return 8;}}
    public override string Name{get{return "Torch"; }}
    public override string Description{get{return "Torch";}}
    public override string TextureName{get{return "torch";}}
    public override bool Stackable{get{return true;}}
    public override ushort MaxStackSize{get{return 64;}}
    
    public override float WoodSharpness{get{return 0.0f;}}
    public override float StoneSharpness{get{return 0.0f;}}
    public override float SoilSharpness{get{return 0.0f;}}
    public override float OtherSharpness{get{return 0.0f;}}
    public override float Damage{get{return 1.0f;}}
    
    public override int defaultAmount{get{return 4;}}
    public override float defaultPercent{get{return 0.0f;}}
    public override ushort defaultDurabCurrent{get{return 0;}}
    public override ushort defaultDurabOriginal{get{return 0;}}
    
    public override bool isLight{get{return true;}}
    public override float lightRange{get{return 20.0f;}}
    public override string lightColor{get{return "#F8B969FF";}}

    /// <summary>
    /// Each component of placePos is truncated toward zero, so (3.7, 10.2, -0.5) becomes block (3,
    /// 10, 0). After the edit, LowerItem(1) is called on the
    /// hotbar manager, and the method always returns true.
    /// </summary>
    public override bool InteractOnHit(ItemBase item, Vector3 digPos, Vector3 placePos)
    {
        World.EditBlock((int)placePos.x, (int)placePos.y, (int)placePos.z, BlockId.TorchBlock);
        HotbarInventoryManager.instance.LowerItem(1);
        return true;
    }
}
