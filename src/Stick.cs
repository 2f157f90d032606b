/*
 * Pairs the Stick item with Stick_Data, both using Id 5, which ThingItem's constructor passes to
 * ItemIndex.Get. The data describes a stackable item with 64 per stack, no sharpness, damage 1.0
 * and no durability.
 */
using Torlelix.Data;

public class Stick : ThingItem
{
    public override void SetId(){Id = 5;}
}

public class Stick_Data : ItemData
{
    public override ushort Id{get{return 5;}}
    public override string Name{get{return "Stick"; }}
    public override string Description{get{return "Stick";}}
    public override string TextureName{get{return "stick";}}
    public override bool Stackable{get{return true;}}
    public override ushort MaxStackSize{get{return 64;}}
    
    public override float WoodSharpness{get{return 0.0f;}}
    public override float StoneSharpness{get{return 0.0f;}}
    public override float SoilSharpness{get{return 0.0f;}}
    public override float OtherSharpness{get{return 0.0f;}}
    public override float Damage{get{return 1.0f;}}
    
    /// <summary>
    /// A new Stick starts with 4 in its stack, copied from here by ThingItem's constructor.
    /// </summary>
    public override int defaultAmount{get{return 4;}}
    public override float defaultPercent{get{return 0.0f;}}
    public override ushort defaultDurabCurrent{get{return 0;}}
    public override ushort defaultDurabOriginal{get{return 0;}}
}
