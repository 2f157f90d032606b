/*
 * Keeps the spade shape of the stone version with A set to 15 and returns a new Spade_Wood. One A
 * over two B fits in any of the three columns, and each column is listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spade_Wood_Recipe : Recipe
{
    public override int A => 15; //plank
    public override int B => 67005; //stick

    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ _, A, _, 
                       _, B, _, 
                       _, B, _ },
            new int[]{ A, _, _, 
                       B, _, _, 
                       B, _, _ },
            new int[]{ _, _, A, 
                       _, _, B, 
                       _, _, B },
        }
    };

    public override ItemBase output => new Spade_Wood();
}
