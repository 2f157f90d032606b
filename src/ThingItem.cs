/// <summary>
/// Base for items backed by ItemIndex. Its constructor first calls the virtual SetId, which
/// subclasses override to choose their Id. It then copies the stack rules, default amount,
/// durability, names and stats from ItemIndex.Get(Id).
/// </summary>
public class ThingItem : ItemBase
{
    public ThingItem()
    {
        // init base
        SetId();
        isTexture = true;
        typeId = Types.Thing;
        // SetId has already run, so these lookups use the subclass's Id. A plain ThingItem keeps
        // Id 0.
        stackable = ItemIndex.Get(Id).Stackable;
        maxStackSize = ItemIndex.Get(Id).MaxStackSize;
        amount = ItemIndex.Get(Id).defaultAmount;
        percent = ItemIndex.Get(Id).defaultPercent;
        // init thing
        durabCurrent =  ItemIndex.Get(Id).defaultDurabCurrent;
        durabOriginal =  ItemIndex.Get(Id).defaultDurabOriginal;
        itemVersion = 0;
        Name = ItemIndex.Get(Id).Name;
        Description = ItemIndex.Get(Id).Description;
        TextureName = ItemIndex.Get(Id).TextureName;
        WoodSharpness = ItemIndex.Get(Id).WoodSharpness;
        StoneSharpness = ItemIndex.Get(Id).StoneSharpness;
        SoilSharpness = ItemIndex.Get(Id).SoilSharpness;
        OtherSharpness = ItemIndex.Get(Id).OtherSharpness;
        Damage = ItemIndex.Get(Id).Damage;
    }
    public virtual void SetId(){}
    /// <summary>
    /// Returns this, so it can be chained directly after new, as TorchBlock does.
    /// </summary>
    public ThingItem SetAmount(int newAmount)
    {
        amount = newAmount;
        return this;
    }
}
