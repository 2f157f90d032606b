/*
 * Declares four non-solid, selectable blocks derived from EntityBlockBase, with Ids 56, 561, 562
 * and 563. They differ only in Id and Name. None of them sets Type, Sound or Strength, so those
 * values come from the base classes. Only TestLight overrides CollectResult.
 */
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class TestLight : EntityBlockBase
{
    public override ushort Id{get{return 56;}}
    public override string Name  {get {return "TestLight Block";}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    
    /// <summary>
    /// Breaking a TestLight gives one BlockItem for block id 6, which is the Id Stone uses, rather
    /// than for Id 56.
    /// </summary>
    public override ItemBase CollectResult()
    {
        return new BlockItem(BlockId.Stone, 1);
    }
}
/// <summary>
/// Has no CollectResult override, so collecting it uses EntityBlockBase's version. TestLightGreen
/// and TestLightBlue below do the same.
/// </summary>
public class TestLightRed : EntityBlockBase
{
    public override ushort Id{get{return 561;}}
    public override string Name  {get {return "TestLightRed Block";}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
}
/// <summary>
/// Identical to TestLightRed apart from Id 562 and its Name.
/// </summary>
public class TestLightGreen : EntityBlockBase
{
    public override ushort Id{get{return 562;}}
    public override string Name  {get {return "TestLightGreen Block";}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}

}
public class TestLightBlue : EntityBlockBase
{
    public override ushort Id{get{return 563;}}
    public override string Name  {get {return "TestLightBlue Block";}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
}
