/*
 * Each press of J creates an entity of type 4 three units above this object, with the position
 * converted from Unity to offset coordinates.
 */
using UnityEngine;

public class TestSpawning : MonoBehaviour
{
private void Update()
{

                if (Input.GetKeyDown(KeyCode.J))
                {
                                Debug.Log("create entity");

                                DriftureManager.CreateEntity(4, Torlelix.FloatingOrigin.Origin.UnityToOffset(this.transform.position + new Vector3(0, 3, 0)), new byte[0]);
                }


}
}
