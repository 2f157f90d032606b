/*
 * Marks an object that the floating origin moves along with the chunks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Torlelix.FloatingOrigin
{
    public class SyncToOrigin : MonoBehaviour
    {
        public static List<SyncToOrigin> all = new List<SyncToOrigin>();

        void Awake()
        {
            all.Add(this);
        }

        void OnDestroy()
        {
            all.Remove(this);
        }
    }
}
