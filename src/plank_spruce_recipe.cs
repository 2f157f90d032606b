/*
 * Uses the same layout as the other plank recipes but is keyed on A id 14, producing a BlockItem
 * of Id 15 with Amount 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plank_Spruce_Recipe : Recipe
{
    public override int A => 14;

    /// <summary>
    /// Because the shape is one cell, the nine entries enumerate every 3x3 position: the first row
    /// left to right, then the second and third rows.
    /// </summary>
    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ A, _, _, 
                       _, _, _, 
                       _, _, _ },
            new int[]{ _, A, _, 
                       _, _, _, 
                       _, _, _ },
            new int[]{ _, _, A, 
                       _, _, _, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       A, _, _, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       _, A, _, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       _, _, A, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       _, _, _, 
                       A, _, _ },
            new int[]{ _, _, _, 
                       _, _, _, 
                       _, A, _ },
            new int[]{ _, _, _, 
                       _, _, _, 
                       _, _, A },
        }
    };

    /// <summary>
    /// For 2x2 grids, the entries place the cell at indices 1, 0, 3 and 2, covering all four.
    /// </summary>
    public override Pattern pattern2x2 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ _, A, _, _ },
            new int[]{ A, _, _, _ },
            new int[]{ _, _, _, A },
            new int[]{ _, _, A, _ },
        }
    };

    /// <summary>
    /// The output matches the birch and oak plank recipes, a BlockItem of Id 15 with Amount 4, and
    /// a new one is created on each read.
    /// </summary>
    public override ItemBase output => new BlockItem(Id: 15, Amount: 4);
}
