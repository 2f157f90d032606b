/*
 * Spawns a particle prefab by name from an inspector list, looked up through a static instance
 * that Awake sets.
 */
using System;
using UnityEngine;

[Serializable]
public class ParticleInfo {
    public string name;
    public GameObject prefab;
}

public class ParticleSpawner : MonoBehaviour
{
    private static ParticleSpawner instance;
    public ParticleInfo[] particles;

    private void Awake()
    {
        instance = this;
    }

    public static void SpawnParticle(string name, Vector3 location)
    {
        ParticleInfo info = Array.Find(instance.particles, e => e.name == name);
        // An unknown name logs a warning and spawns nothing.
        if(info == null)
        {
            Debug.LogWarning("No such particle effect as '" + name + "'.");
            return;
        }

        // Spawned with no rotation and no parent.
        Instantiate(info.prefab, location, Quaternion.identity);
    }
}
