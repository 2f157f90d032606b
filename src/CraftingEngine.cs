/*
 * Finds the crafting output for a 3x3 or 2x2 grid. Each slot becomes one int, then the ids are
 * compared slot by slot with every pattern of every recipe in RecipeIndex.recipeData, in list
 * order, so the first match wins; null means no recipe matches.
 */
using BlitzBit;
using UnityEngine;

public static class CraftingEngine
{
    public static ItemBase Process3x3(ItemBase[] inputItems)
    {
        // Slots whose typeId is not 0, 1 or 2 keep the array default of 0.
        int[] ids = new int[9];
        for (int i = 0; i < 9;i++)
        {
            // Empty slots become -1, the value patterns must use for an empty cell.
            if (inputItems[i] == null) { ids[i] = -1; continue; }
            if (inputItems[i].typeId == Types.Null) { ids[i] = -1; continue; }
            if (inputItems[i].typeId == Types.Block) { ids[i] = inputItems[i].Id; continue; }
            // Adding 67000 keeps typeId 2 ids apart from typeId 1 ids while those stay below
            // 67000; an Id of 5 with typeId 2 becomes 67005.
            if (inputItems[i].typeId == Types.Thing) { ids[i] = inputItems[i].Id + 67000; continue; }
        }
        foreach(Recipe r in RecipeIndex.recipeData)
        {
            if (r.pattern3x3 != null)
            {
                foreach(int[] pattern in r.pattern3x3.patterns)
                {
                    if (pattern[0] == ids[0] &&
                        pattern[1] == ids[1] &&
                        pattern[2] == ids[2] &&
                        pattern[3] == ids[3] &&
                        pattern[4] == ids[4] &&
                        pattern[5] == ids[5] &&
                        pattern[6] == ids[6] &&
                        pattern[7] == ids[7] &&
                        pattern[8] == ids[8])
                    {
                        return r.output;
                    }
                }
            }
        }
        return null;
    }

    public static ItemBase Process2x2(ItemBase[] inputItems)
    {
        // Same encoding as Process3x3, over four slots; inputItems needs at least four entries.
        int[] ids = new int[4];
        for (int i = 0; i < 4; i++)
        {
            if (inputItems[i] == null) { ids[i] = -1; continue; }
            if (inputItems[i].typeId == Types.Null) { ids[i] = -1; continue; }
            if (inputItems[i].typeId == Types.Block) { ids[i] = inputItems[i].Id; continue; }
            if (inputItems[i].typeId == Types.Thing) { ids[i] = inputItems[i].Id + 67000; continue; }
        }
        foreach (Recipe r in RecipeIndex.recipeData)
        {
            if (r.pattern2x2 != null)
            {
                foreach (int[] pattern in r.pattern2x2.patterns)
                {
                    if (pattern[0] == ids[0] &&
                        pattern[1] == ids[1] &&
                        pattern[2] == ids[2] &&
                        pattern[3] == ids[3])
                    {
                        return r.output;
                    }
                }
            }
        }
        return null;
    }
}
