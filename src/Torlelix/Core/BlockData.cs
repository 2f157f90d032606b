/*
 * Base block definition. The defaults describe an unknown, non-solid block that is drawn as a plain
 * cube and collected as itself.
 */
using UnityEngine;
using Torlelix.Meshing;

namespace Torlelix.Core
{
    /// <summary>
    /// Argosy creates one instance of each non-abstract subclass and keys it by Id, but not of
    /// BlockData itself, which it returns for any id it lacks; so air (0) and unregistered ids get
    /// these defaults, for example Solid false.
    /// </summary>
    public class BlockData
    {
        public virtual ushort Id { get { return 404; } }
        public virtual string Name { get { return "Unknown Block"; } }
        public virtual BlockType Type { get { return BlockType.Stone; } }
        public virtual SoundType Sound { get { return SoundType.Stone; } }
        public virtual bool Erodable { get { return false; } }
        public virtual bool Flamable { get { return false; } }
        public virtual bool Solid { get { return false; } }
        public virtual bool Selectable { get { return false; } }
        public virtual bool CanBePlacedOn { get { return true; } }
        public virtual bool Extendable { get { return false; } }
        public virtual float Strength { get { return 4f; } }
        public virtual MeshUVSet UVSet { get { return new MeshUVSet(); } }
        public virtual bool IsFuel { get { return false; } }
        public virtual float FuelStrength { get { return 0f; } }

        /// <summary>
        /// Chunk.Build calls this for each nonzero cell, with chunk-local coordinates from 0 to 15.
        /// </summary>
        public virtual void Draw(Chunk chunk, int x, int y, int z)
        {
            BaseMeshing.Block(chunk, x, y, z, UVSet);
        }

        public virtual void SingleVoxelDraw(Mesh mesh)
        {
            SVBaseMeshing.Block(mesh, UVSet);
        }

        /// <summary>
        /// One item of the block's own Id.
        /// </summary>
        public virtual ItemBase CollectResult()
        {
            return new BlockItem(Id, 1);
        }

        /// <summary>
        /// No block is interactable unless a subclass says so.
        /// </summary>
        public virtual bool Interactable(int x, int y, int z, ushort placingBlockId)
        {
            return false;
        }

        public virtual ItemBase SmeltResult()
        {
            // Every block smelts to ash unless a subclass overrides this.
            return new BlockItem(BlockId.Ash);
        }
    }
}
