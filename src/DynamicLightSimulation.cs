/*
 * Finds light-giving blocks (the torch block and the test lights) around the player, one block
 * column a frame, and keeps a point light on the nearest lightMax of them. A light item held by
 * the player (lit by its ThingRenderer) counts as a light too. DistanceFromLight gives the
 * distance to the nearest light.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Torlelix.FloatingOrigin;

public class DynamicLightSimulation : MonoBehaviour
{
    public static DynamicLightSimulation instance;
    public int lightMax = 10;

    /// <summary>
    /// Each column scan reads 65 heights by 129 depths, 8385 cells a frame, and a full sweep over
    /// the 129 x values takes 129 frames.
    /// </summary>
    const int range = 64, height = 32;
    static readonly Dictionary<ushort, string> testLightColors = new Dictionary<ushort, string>
    {
        { BlockId.TestLight, "#FFFFFF" }, { BlockId.TestLightRed, "#FF0000" }, { BlockId.TestLightGreen, "#00FF00" }, { BlockId.TestLightBlue, "#0000FF" }
    };

    /// <summary>
    /// Lights found per scanned x.
    /// </summary>
    Dictionary<int, List<(Vector3 pos, ushort id)>> columns = new Dictionary<int, List<(Vector3, ushort)>>();
    List<Light> lights = new List<Light>();
    int scanX;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        Vector3 player = Origin.UnityToOffset(PlayerRef.transform.position);
        int px = Mathf.RoundToInt(player.x), py = Mathf.RoundToInt(player.y), pz = Mathf.RoundToInt(player.z);

        // scanX restarts at the near edge once it has passed the far edge or the player has moved
        // away from it.
        if (scanX < px - range || scanX > px + range)
            scanX = px - range;
        var found = new List<(Vector3, ushort)>();
        for (int y = py - height; y <= py + height; y++)
            for (int z = pz - range; z <= pz + range; z++)
            {
                ushort id = Torlelix.Core.World.data[scanX, y, z];
                if (id == BlockId.TorchBlock || testLightColors.ContainsKey(id))
                    found.Add((new Vector3(scanX, y, z), id));
            }
        // Rescanning an x replaces its old list, so a removed light disappears the next time its
        // column is scanned.
        columns[scanX++] = found;
        // The keys are copied with ToArray, so Remove does not change the collection being
        // enumerated.
        foreach (int x in columns.Keys.Where(x => Mathf.Abs(x - px) > range).ToArray())
            columns.Remove(x);

        var nearest = columns.Values.SelectMany(c => c).OrderBy(l => (l.pos - player).sqrMagnitude)
            .Take(DynamicLightManager.noLightSim ? 0 : lightMax).ToArray();
        // The pool only grows; lights beyond the current count stay in it disabled.
        while (lights.Count < nearest.Length)
        {
            var light = new GameObject("Dynamic Light").AddComponent<Light>();
            light.transform.SetParent(transform);
            // Every block light reaches as far as the torch item does.
            light.range = ItemLightInfo.LightRange(ItemId.Torch);
            lights.Add(light);
        }
        for (int i = 0; i < lights.Count; i++)
        {
            lights[i].enabled = i < nearest.Length;
            if (!lights[i].enabled)
                continue;
            lights[i].transform.position = Origin.OffsetToUnity(nearest[i].pos);
            string hex = nearest[i].id == BlockId.TorchBlock ? ItemLightInfo.LightColorHex(ItemId.Torch) : testLightColors[nearest[i].id];
            // If the hex does not parse, the light keeps the colour it had before.
            if (ColorUtility.TryParseHtmlString(hex, out Color color))
                lights[i].color = color;
        }
    }

    public float DistanceFromLight(Vector3 unityPosition)
    {
        Vector3 position = Origin.UnityToOffset(unityPosition);
        // Stays Infinity when no light is known and nothing lit is held.
        float distance = Mathf.Infinity;
        foreach (var column in columns.Values)
            foreach (var light in column)
                distance = Mathf.Min(distance, (light.pos - position).magnitude);

        ItemBase held = HotbarInventoryManager.instance.GetSelected();
        if (held != null && held.IsThing && ItemLightInfo.IsLight(held.Id))
            distance = Mathf.Min(distance, (PlayerRef.head.position - unityPosition).magnitude);
        return distance;
    }
}
