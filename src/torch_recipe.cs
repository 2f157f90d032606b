/*
 * Builds a new Torch from C, the stick, placed directly below either A or B, in both 3x3 and 2x2
 * grids. A and B are alternative top ingredients, and each is given its own full set of
 * placements.
 */
using System.Collections.Generic;
using UnityEngine;

public class Torch_Recipe : Recipe
{
    public override int A => 67006;
    public override int B => 67007;

    public override int C => 67005; //stick

    /// <summary>
    /// A vertical pair has six 3x3 placements. The first six entries put B on top, and the next six
    /// repeat those positions with A, for twelve in all.
    /// </summary>
    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ B, _, _, 
                       C, _, _, 
                       _, _, _ },
            new int[]{ _, B, _, 
                       _, C, _, 
                       _, _, _ },
            new int[]{ _, _, B, 
                       _, _, C, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       B, _, _, 
                       C, _, _ },
            new int[]{ _, _, _, 
                       _, B, _, 
                       _, C, _ },
            new int[]{ _, _, _, 
                       _, _, B, 
                       _, _, C },
            new int[]{ A, _, _, 
                       C, _, _, 
                       _, _, _ },
            new int[]{ _, A, _, 
                       _, C, _, 
                       _, _, _ },
            new int[]{ _, _, A, 
                       _, _, C, 
                       _, _, _ },
            new int[]{ _, _, _, 
                       A, _, _, 
                       C, _, _ },
            new int[]{ _, _, _, 
                       _, A, _, 
                       _, C, _ },
            new int[]{ _, _, _, 
                       _, _, A, 
                       _, _, C },
        }
    };

    /// <summary>
    /// The 2x2 grid offers two columns, so B and then A each appear once per column, with the right
    /// column first.
    /// </summary>
    public override Pattern pattern2x2 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ _, B, 
                       _, C },
            new int[]{ B, _, 
                       C, _ },
            new int[]{ _, A, 
                       _, C },
            new int[]{ A, _, 
                       C, _ },
        }
    };

    /// <summary>
    /// Each read returns a new Torch instance.
    /// </summary>
    public override ItemBase output => new Torch();
}
