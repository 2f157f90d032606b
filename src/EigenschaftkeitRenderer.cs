/*
 * Decodes image bytes into a point-filtered texture and assigns a single material carrying that
 * texture to every listed mesh renderer.
 */
using UnityEngine;

public class EigenschaftkeitRenderer : MonoBehaviour {
    public MeshRenderer[] renderersToAccess;
    Texture2D rendered;
    Material material;
    public void Render(byte[] imageData){
        rendered = new Texture2D(64,64,TextureFormat.Alpha8,false);
        rendered.LoadImage(imageData);
        rendered.filterMode = FilterMode.Point;

        // Reading .material on the first renderer gives that renderer its own material instance,
        // which the loop then shares with all the others.
        material = renderersToAccess[0].material;
        material.SetTexture("_MainTex",rendered);
        material.enableInstancing = true;

        foreach(MeshRenderer i in renderersToAccess)i.material = material;
    }
    void OnDestroy(){ Destroy(rendered); Destroy(material); }
}
