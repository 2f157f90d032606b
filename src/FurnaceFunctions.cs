/*
 * Answers furnace questions for an item by its typeId: 1 looks the Id up in Argosy, 2 in
 * ItemIndex. Any other typeId counts as no fuel with strength 0, and it smelts to ash,
 * the same result ItemData.SmeltResult returns by default.
 */
using UnityEngine;
using Torlelix.Data.Blocks;

public static class FurnaceFunctions
{
    public static bool FuelIsGood(ItemBase input)
    {
        switch (input.typeId)
        {
            case Types.Block: return Argosy.Get(input.Id).IsFuel;
            case Types.Thing: return ItemIndex.Get(input.Id).IsFuel;
        }
        return false;
    }

    public static float GetStrength(ItemBase input)
    {
        switch (input.typeId)
        {
            case Types.Block: return Argosy.Get(input.Id).FuelStrength;
            case Types.Thing: return ItemIndex.Get(input.Id).FuelStrength;
        }
        return 0f;
    }

    public static ItemBase GetResult(ItemBase input)
    {
        switch (input.typeId)
        {
            case Types.Block: return Argosy.Get(input.Id).SmeltResult();
            case Types.Thing: return ItemIndex.Get(input.Id).SmeltResult();
        }
        return new BlockItem(BlockId.Ash);
    }
}
