/*
 * Every frame, keeps the clouds over the player on X and Z, at a fixed height offset by the
 * floating origin's world Y.
 */
using UnityEngine;

public class CloudFollow : MonoBehaviour 
{
    public float height;

    void Update() 
    {
        transform.position = new Vector3(PlayerRef.transform.position.x, height + Torlelix.FloatingOrigin.Origin.worldY, PlayerRef.transform.position.z);
    }
}
