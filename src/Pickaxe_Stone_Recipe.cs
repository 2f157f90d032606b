/*
 * Three A cells across the top row and two B cells down the middle column make a new
 * Pickaxe_Stone. The shape spans the full grid, so it has one placement.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pickaxe_Stone_Recipe : Recipe
{
    public override int A => 4; //stone
    public override int B => 67005; //stick

    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ A, A, A, 
                       _, B, _, 
                       _, B, _ },
        }
    };

    public override ItemBase output => new Pickaxe_Stone();
}
