// Part of the game server stand-in: the world kept under WORLD_NAME (seed, block edits, chests, furnaces, players, skins, clock) and its seed terrain.
using System;
using System.Collections.Generic;
using System.IO;
using Bratevan.Compression;
using OpenSimplex;

public class WorldStore
{
    readonly string folder;
    readonly OpenSimplexNoise noise;
    readonly Dictionary<(int, int, int), Dictionary<(int, int, int), ushort>> edits = new Dictionary<(int, int, int), Dictionary<(int, int, int), ushort>>();

    public WorldStore(string folder)
    {
        this.folder = folder;
        foreach (var sub in new[] { "player", "entity", "area", "meta", "stow" }) Directory.CreateDirectory(Path.Combine(folder, sub));
        string seedFile = Path.Combine(folder, "seed");
        if (!File.Exists(seedFile)) File.WriteAllBytes(seedFile, BitConverter.GetBytes(new Random().Next(0, 99999999)));
        noise = new OpenSimplexNoise(BitConverter.Int32BitsToSingle(BitConverter.ToInt32(File.ReadAllBytes(seedFile))));
        string log = Path.Combine(folder, "area", "edits");
        if (!File.Exists(log)) return;
        var bytes = File.ReadAllBytes(log);
        for (int i = 0; i + 14 <= bytes.Length; i += 14)
            SetEdit(BitConverter.ToInt32(bytes, i), BitConverter.ToInt32(bytes, i + 4), BitConverter.ToInt32(bytes, i + 8), BitConverter.ToUInt16(bytes, i + 12));
    }

    public void Edit(int x, int y, int z, ushort id)
    {
        SetEdit(x, y, z, id);
        var record = new byte[14];
        BitConverter.TryWriteBytes(new Span<byte>(record, 0, 4), x);
        BitConverter.TryWriteBytes(new Span<byte>(record, 4, 4), y);
        BitConverter.TryWriteBytes(new Span<byte>(record, 8, 4), z);
        BitConverter.TryWriteBytes(new Span<byte>(record, 12, 2), id);
        using var file = new FileStream(Path.Combine(folder, "area", "edits"), FileMode.Append);
        file.Write(record);
    }

    void SetEdit(int x, int y, int z, ushort id)
    {
        var key = (x >> 4, y >> 4, z >> 4);
        if (!edits.TryGetValue(key, out var chunk)) edits[key] = chunk = new Dictionary<(int, int, int), ushort>();
        chunk[(x, y, z)] = id;
    }

    public byte[] Chunk(int cx, int cy, int cz)
    {
        var ids = new byte[16 * 16 * 16 * 2];
        for (int x = 0; x < 16; x++)
            for (int z = 0; z < 16; z++)
            {
                int wx = cx * 16 + x, wz = cz * 16 + z;
                int height = 70 + (int)Math.Round((noise.Evaluate(wx / 64.0, 0, wz / 64.0) + 1) * 8);
                height = Math.Clamp(height, 70, 86);
                for (int y = 0; y < 16; y++)
                {
                    int wy = cy * 16 + y;
                    ushort id = wy <= 0 ? (ushort)26 : wy < height - 3 ? (ushort)6 : wy < height ? (ushort)1 : wy == height ? (ushort)2 : wy <= 72 ? (ushort)3 : (ushort)0;
                    BitConverter.TryWriteBytes(new Span<byte>(ids, (x + z * 16 + y * 256) * 2, 2), id);
                }
            }
        if (edits.TryGetValue((cx, cy, cz), out var chunkEdits))
            foreach (var edit in chunkEdits)
                BitConverter.TryWriteBytes(new Span<byte>(ids, ((edit.Key.Item1 & 15) + (edit.Key.Item3 & 15) * 16 + (edit.Key.Item2 & 15) * 256) * 2, 2), edit.Value);
        return GZipCompression.Compress(ids);
    }

    public byte[] Load(string kind, string key)
    {
        string file = FileName(kind, key);
        return File.Exists(file) ? File.ReadAllBytes(file) : null;
    }

    public void Save(string kind, string key, byte[] data)
    {
        string file = FileName(kind, key);
        File.WriteAllBytes(file + ".tmp", data);
        File.Move(file + ".tmp", file, true);
    }

    public byte[] Icon()
    {
        string file = Path.Combine(folder, "icon.png");
        return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
    }

    string FileName(string kind, string key)
    {
        string sub = kind == "player" ? "player" : kind == "skin" ? "meta" : "stow";
        return Path.Combine(folder, sub, kind + "_" + Uri.EscapeDataString(key));
    }
}
