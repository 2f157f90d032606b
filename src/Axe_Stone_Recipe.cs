/*
 * Crafts a new Axe_Stone from three A cells and two B cells in a 3x3 grid. The two pattern entries
 * are left-right mirrors of each other, placed in the left or the right two columns.
 */
using System.Collections.Generic;
using UnityEngine;

public class Axe_Stone_Recipe : Recipe
{
    public override int A => 4; //stone
    public override int B => 67005; //stick

    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ A, A, _, 
                       A, B, _, 
                       _, B, _ },

            new int[]{ _, A, A, 
                       _, B, A, 
                       _, B, _ },
        }
    };

    public override ItemBase output => new Axe_Stone();
}
