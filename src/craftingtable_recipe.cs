/*
 * Four A cells in a 2x2 block yield one BlockItem of Id 8, from either grid size.
 */
using System.Collections.Generic;
using UnityEngine;

public class CraftingTable_Recipe : Recipe
{
    public override int A => 15;

    /// <summary>
    /// A 2x2 block fits a 3x3 grid in four spots, and the entries list top-left, top-right,
    /// bottom-right and bottom-left.
    /// </summary>
    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ A, A, _, 
                       A, A, _, 
                       _, _, _ },
            new int[]{ _, A, A, 
                       _, A, A, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       _, A, A, 
                       _, A, A },
            new int[]{ _, _, _, 
                       A, A, _, 
                       A, A, _ },
        }
    };

    /// <summary>
    /// In the 2x2 grid the block fills every cell, so one entry covers it.
    /// </summary>
    public override Pattern pattern2x2 => new Pattern
    {
        patterns = new List<int[]> { new int[] { A, A, A, A } }
    };

    public override ItemBase output => new BlockItem(Id: 8, Amount: 1);
}
