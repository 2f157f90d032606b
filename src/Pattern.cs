/*
 * Lists a recipe's accepted grids, each an int array of encoded slot ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pattern
{
    public List<int[]> patterns;
}
