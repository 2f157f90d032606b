/*
 * Uses the chest recipe's ring of eight cells around an empty center, with A set to 4, and returns
 * one BlockItem of Id 9.
 */
using System.Collections.Generic;
using UnityEngine;

public class Furnace_Recipe : Recipe
{
    public override int A => 4;

    public override Pattern pattern3x3 => new Pattern
    {
        patterns = new List<int[]>
        {
            new int[]{ A, A, A, 
                       A, _, A, 
                       A, A, A },
        }
    };

    public override ItemBase output => new BlockItem(Id: 9, Amount: 1);
}
