/*
 * Describes the non-solid torch block with Id 20, which Torch_Data.InteractOnHit writes into the
 * world. It derives from EntityBlockBase, and collecting it gives back a torch item.
 */
using System;
using Torlelix.Core;
using Torlelix.Collections;
using Torlelix.Meshing;

public class TorchBlock : EntityBlockBase
{
    public override ushort Id{get{return 20;}}
    public override string Name  {get {return "Torch Block";}}
    public override BlockType Type {get {return BlockType.Wood;}}
    public override SoundType Sound {get {return SoundType.Wood;}}
    public override bool Erodable {get {return false;}}
    public override bool Flamable {get {return false;}}
    public override bool Solid {get {return false;}}
    public override bool Selectable {get {return true;}}
    public override bool CanBePlacedOn {get {return false;}}
    public override float Strength { get { return 1.0f; } }


    public override ItemBase CollectResult()
    {
        // A new Torch starts with Torch_Data's defaultAmount of 4. SetAmount(1) lowers that, so
        // one broken torch block returns exactly one torch.
        return new Torch().SetAmount(1);
    }
}
