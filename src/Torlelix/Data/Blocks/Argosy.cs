/*
 * Registry of every BlockData class, found by reflection as ItemIndex finds items. Get never
 * returns null: an unknown id (air included) gives the plain BlockData.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Torlelix.Core;

namespace Torlelix.Data.Blocks
{
    public static class Argosy
    {
        public static Dictionary<ushort, BlockData> blockData = Load();
        static BlockData unknown = new BlockData();

        static Dictionary<ushort, BlockData> Load()
        {
            var blocks = new Dictionary<ushort, BlockData>();
            foreach (Type type in Assembly.GetAssembly(typeof(BlockData)).GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(typeof(BlockData)))
                {
                    BlockData block = (BlockData)Activator.CreateInstance(type);
                    blocks[block.Id] = block;
                }
            }
            return blocks;
        }

        public static BlockData Get(ushort id)
        {
            BlockData block;
            return blockData.TryGetValue(id, out block) ? block : unknown;
        }
    }
}

namespace Torlelix.Data.Items { }
