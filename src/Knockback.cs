/*
 * Adds each applied force into a public static cache; Apply itself never clears it.
 */
using UnityEngine;

public class Knockback
{
    public static Vector3 forceCache = new Vector3(0, 0, 0);

    public static void Apply(Vector3 force)
    {
        forceCache += force;
    }
}
