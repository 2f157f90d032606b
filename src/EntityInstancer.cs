/*
 * Spawns the prefab registered for an entity type id at the given position and rotation, and
 * returns its EntityBehaviour component.
 */
using UnityEngine;

public class EntityInstancer : MonoBehaviour {
    public EntityInstance[] instances;

    public EntityBehaviour CreateInstance(int type,Vector3 pos,Quaternion rot){
        // If several entries share a type id, Array.Find picks the first one.
        return Instantiate(
            System.Array.Find(instances,e=>e.type==type).prefab,pos,rot
        ).GetComponent<EntityBehaviour>();
    }
}

[System.Serializable]
public class EntityInstance {
    public string name;
    public int type;
    public GameObject prefab;
}
