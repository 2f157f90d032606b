/*
 * Draws one block, chosen by numeric id, into this object's own mesh with a material shared by
 * every instance through the static field. Render makes sure the mesh and material are set up,
 * clears the mesh, lets the definition returned by Argosy.Get fill it, and then recalculates
 * normals.
 */
using Torlelix.Data.Blocks;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class BlockRenderer : MonoBehaviour
{
    /// <summary>
    /// Shared by every BlockRenderer; EnsureInit compares each renderer's shared material against
    /// it.
    /// </summary>
    public static Material material;

    private MeshRenderer mRenderer;
    private Mesh mesh;

    private void Awake()
    {
        mRenderer = GetComponent<MeshRenderer>();
        EnsureInit();
    }

    /// <summary>
    /// Builds a fresh mesh and assigns the shared material only when the renderer's shared material
    /// differs from the static one.
    /// </summary>
    private void EnsureInit()
    {
        if (mRenderer.sharedMaterial == material)
            return;

        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        mRenderer.material = material;
    }

    public void Render(ushort id)
    {
        // Called before Clear so that the mesh exists when it is used.
        EnsureInit();
        mesh.Clear();
        Argosy.Get(id).SingleVoxelDraw(mesh);
        mesh.RecalculateNormals();
    }
}
