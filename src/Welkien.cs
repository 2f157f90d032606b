/*
 * The sky: Setup builds a dome (an octahedron seen from inside) on this object, and Render colours
 * its top and horizon with sky and its lowest point with ground.
 */
using UnityEngine;

public class Welkien : MonoBehaviour
{
    public Color sky;
    public Color ground;

    Mesh mesh;

    public void Setup()
    {
        mesh = new Mesh();
        mesh.vertices = new Vector3[] { new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(-1, 0, 0), new Vector3(0, 0, -1), new Vector3(0, -1, 0) };
        mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 0, 4, 1, 5, 2, 1, 5, 3, 2, 5, 4, 3, 5, 1, 4 };
        gameObject.AddComponent<MeshFilter>().mesh = mesh;
        gameObject.AddComponent<MeshRenderer>();
    }

    public void Render()
    {
        mesh.colors = new Color[] { sky, sky, sky, sky, sky, ground };
    }
}
