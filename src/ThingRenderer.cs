/*
 * Turns an item's texture into a voxel mesh. Every pixel whose alpha is at least 0.5 becomes a
 * unit cube at that pixel's x, y, coloured by the pixel and built in MeshData's vertex, triangle
 * and colour lists. The new mesh replaces the filter's old one. The optional light turns on with
 * the item's range and colour only when the item is a light and dynamic light simulation is on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ThingRenderer : MonoBehaviour
{
    public MeshFilter meshFilter;
    public MeshRenderer meshRenderer;
    public Light lightComponent;

    /// <summary>
    /// Turns the light off; ItemDisplay calls this when it clears.
    /// </summary>
    public void LightCallback()
    {
        if (lightComponent != null)
            lightComponent.enabled = false;
    }

    public void Render(ItemBase renderData)
    {
        // A non-thing keeps the old mesh, and only its light is switched off.
        if(!renderData.IsThing)
        {
            if (lightComponent != null)
                lightComponent.enabled = false;

            return;
        }

        Texture2D tex = renderData.GetTexture();
        Mesh mesh = new Mesh();
        MeshData meshData = new MeshData();

        // Each opaque pixel adds 24 vertices, 36 indices and 24 colours, so a fully opaque 16 by
        // 16 texture gives 6144 vertices.
        for (int x = 0; x < tex.width; x++)
            for (int y = 0; y < tex.height; y++)
                AddVoxelToMesh(meshData, x, y, tex.GetPixel(x, y));

        mesh.Clear();
        mesh.vertices = meshData.vertices.ToArray();
        mesh.triangles = meshData.triangles.ToArray();
        mesh.colors = meshData.colors.ToArray();
        mesh.RecalculateNormals();
        // The previous shared mesh is destroyed before the new one is assigned, so repeated
        // renders do not pile up meshes.
        Destroy(meshFilter.sharedMesh);
        meshFilter.mesh = mesh;

        if (lightComponent == null)
            return;

        if(!ItemLightInfo.IsLight(renderData.Id))
        {
            lightComponent.enabled = false;
            return;
        }

        // With light simulation off, even light items render without a light.
        if (DynamicLightManager.noLightSim)
        {
            lightComponent.enabled = false;
            return;
        }

        lightComponent.enabled = true;
        lightComponent.range = ItemLightInfo.LightRange(renderData.Id);
        // A colour string that cannot be parsed leaves the light's current colour.
        if (ColorUtility.TryParseHtmlString(ItemLightInfo.LightColorHex(renderData.Id), out Color col))
            lightComponent.color = col;
    }

    private MeshData AddVoxelToMesh(MeshData meshData, int x, int y, Color color)
    {
        // Pixels under half alpha are skipped completely and leave gaps in the model.
        if (color.a < 0.5f)
            return meshData;

        //Left
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, 0.5f));
        // Each face's four vertices must be added before CalculateTriangles, which indexes the
        // last four.
        meshData.CalculateTriangles();

        //Right
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, -0.5f));
        meshData.CalculateTriangles();

        //Up
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, -0.5f));
        meshData.CalculateTriangles();

        //Down
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, 0.5f));
        meshData.CalculateTriangles();

        //Forward
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, 0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, 0.5f));
        meshData.CalculateTriangles();

        //Backward
        meshData.vertices.Add(new Vector3(x - 0.5f, y - 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x - 0.5f, y + 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y + 0.5f, -0.5f));
        meshData.vertices.Add(new Vector3(x + 0.5f, y - 0.5f, -0.5f));
        meshData.CalculateTriangles();

        // One colour per vertex: six faces of four vertices each makes 24.
        for (int i = 0; i < 24; i++)
            meshData.colors.Add(color);

        return meshData;
    }

    /// <summary>
    /// Collects the lists that Render copies into the Unity mesh.
    /// </summary>
    private class MeshData
    {
        public List<Vector3> vertices = new List<Vector3>();
        public List<int> triangles = new List<int>();
        public List<Color> colors = new List<Color>();

        /// <summary>
        /// Adds two triangles over the four newest vertices, (0,1,2) and (0,2,3) counted from them;
        /// with 8 vertices it adds 4,5,6 and 4,6,7.
        /// </summary>
        public void CalculateTriangles()
        {
            triangles.Add(vertices.Count - 4);
            triangles.Add(vertices.Count - 3);
            triangles.Add(vertices.Count - 2);
            triangles.Add(vertices.Count - 4);
            triangles.Add(vertices.Count - 2);
            triangles.Add(vertices.Count - 1);
        }
    }
}
