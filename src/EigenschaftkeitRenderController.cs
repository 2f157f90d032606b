/*
 * Rebuilds this object's visual from a packed buffer by first destroying the existing children. An
 * empty buffer spawns the default prefab with the default texture. Otherwise the code reads a type
 * id and the texture bytes, and spawns the prefab for that type. The new child is parented here at
 * unit local scale, and its renderer receives the image bytes.
 */
using UnityEngine;

public class EigenschaftkeitRenderController : MonoBehaviour {
    public GameObject defaultPrefab;
    public Texture2D defaultTexture;

    [Space]
    public Eigenschafter[] eigenschaft;

    [HideInInspector] public string hashkey;
    /// <summary>
    /// This counts every Render call, including calls that take the default path.
    /// </summary>
    [HideInInspector] public int renderCount = 0;

    public void Render(string newHashkey,byte[] renderData){
        hashkey = newHashkey;
        renderCount++;
        foreach(Transform i in transform)Destroy(i.gameObject);
        if(renderData.Length==0){
            GameObject p = Instantiate(defaultPrefab,transform.position,transform.rotation);
            p.transform.SetParent(transform);
            p.transform.localScale = Vector3.one;
            p.GetComponent<EigenschaftkeitRenderer>().Render(defaultTexture.EncodeToPNG());
            return;
        }
        var bb = new BufferSharp.BufferBuilder(renderData);
        // The buffer layout is an Int32 type id followed by a byte array of image data, read in
        // that order.
        int type = bb.GetInt32();
        byte[] textureData = bb.GetByteArray();
        GameObject go = Instantiate(
            System.Array.Find(eigenschaft,e=>e.type==type).prefab,transform.position,transform.rotation
        );
        go.transform.SetParent(transform);
        go.transform.localScale = Vector3.one;
        go.GetComponent<EigenschaftkeitRenderer>().Render(textureData);
    }
}

[System.Serializable]
public class Eigenschafter {
    public int type;
    public GameObject prefab;
}
