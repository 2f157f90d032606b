/*
 * Runs the chest screen: a chest grid and a copy of the player's inventory. Load records the
 * chest's block coordinates, clears the slots, fills the chest slots from compressed data and
 * copies the player's items in from StandardInventoryManager. Items added in code first top up
 * matching stacks, then take empty slots, and any leftover is thrown out as a floating item.
 * Closing the chest sends the coordinates and the re-serialized chest slots to the server, then
 * pushes the player slots back to StandardInventoryManager. Both directions use one record format:
 * a 2-byte length and that many item bytes per slot, gzip-compressed as a whole.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestInventoryManager : InventoryManager {
    
    public static ChestInventoryManager instance;

    /// <summary>
    /// These lists are static, so every chest screen shares one set of slot objects. GetData,
    /// SetData and the add methods treat their order as slot order.
    /// </summary>
    public static List<ChestInventorySlot> chestSlots = new List<ChestInventorySlot>();
    public static List<ChestStandardInventorySlot> standardSlots = new List<ChestStandardInventorySlot>();

    /// <summary>
    /// Empty slots are checked first, so CanMerge only decides the result when every slot is
    /// occupied.
    /// </summary>
    public static bool ChestIsFull(ItemBase iobj) {
        foreach (ChestInventorySlot cis in chestSlots) {
            if (cis.isEmpty) {
                return false;
            }
        }
        foreach (ChestInventorySlot cis in chestSlots) {
            if (cis.CanMerge(iobj)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The first pass only tops up existing stacks, so a partial stack is filled before an empty
    /// slot is used. The loops stop once Merge hands back null, meaning nothing is left.
    /// </summary>
    public static void ChestAdd(ItemBase iobj) {
        foreach (ChestInventorySlot cis in chestSlots) {
            if (iobj == null)
                break;
            if (!cis.isEmpty) {
                if (cis.CanMerge(iobj)) {
                    iobj = cis.Merge(iobj);
                }
            }
        }
        foreach (ChestInventorySlot cis in chestSlots) {
            if (iobj == null)
                break;
            if (cis.isEmpty) {
                // The whole remainder goes into the first empty slot, so nothing is left to place
                // after it.
                cis.data = iobj;
                iobj = null;
            } else {
                if (cis.CanMerge(iobj)) {
                    iobj = cis.Merge(iobj);
                }
            }
        }
        if (iobj != null) {
            // Whatever fit nowhere spawns at the player's head, moving along the view direction
            // scaled by 4.
            EffectManager.SpawnFloatingItem(PlayerRef.head.position, iobj, PlayerRef.head.forward * 4.0f, 2.0f);
        }
    }
    
    public static bool InventoryIsFull(ItemBase iobj) {
        foreach (ChestStandardInventorySlot cis in standardSlots) {
            if (cis.isEmpty) {
                return false;
            }
        }
        foreach (ChestStandardInventorySlot cis in standardSlots) {
            if (cis.CanMerge(iobj)) {
                return false;
            }
        }
        return true;
    }
    
    /// <summary>
    /// Same two passes as ChestAdd, but over standardSlots from the last entry to the first, so the
    /// slots at the end of the list fill first.
    /// </summary>
    public static void InventoryAdd(ItemBase iobj) {
        for (int i = standardSlots.Count - 1; i >= 0; i--){
            ChestStandardInventorySlot cis = standardSlots[i];
            if (iobj == null)
                break;
            if (!cis.isEmpty) {
                if (cis.CanMerge(iobj)) {
                    iobj = cis.Merge(iobj);
                }
            }
        }
        for (int i = standardSlots.Count - 1; i >= 0; i--) {
            ChestStandardInventorySlot cis = standardSlots[i];
            if (iobj == null)
                break;
            if (cis.isEmpty) {
                cis.data = iobj;
                iobj = null;
            } else {
                if (cis.CanMerge(iobj)) {
                    iobj = cis.Merge(iobj);
                }
            }
        }
        if (iobj != null) {
            EffectManager.SpawnFloatingItem(PlayerRef.head.position, iobj, PlayerRef.head.forward * 4.0f, 2.0f);
        }
    }

    /// <summary>
    /// A new layout is built on every read. The slots array has one character per cell of the 8 by
    /// 10 grid, 80 in all: four chest rows ('C'), a blank row, three inventory rows ('I'), another
    /// blank row and a final inventory row.
    /// </summary>
    public override Inventory inventory {
        get {
            Inventory inv = new Inventory();
            inv.spacing = new Vector2(4, 4);
            inv.slotSize = new Vector2(32, 32);
            inv.gridSize = new Vector2(8, 10);
            inv.textureSize = new Vector2(30, 30);
            inv.fontSize = 10;
            inv.fontAlignment = TextAnchor.LowerRight;
            inv.slots = new char[]
            {
                'C','C','C','C','C','C','C','C',
                'C','C','C','C','C','C','C','C',
                'C','C','C','C','C','C','C','C',
                'C','C','C','C','C','C','C','C',
                
                ' ',' ',' ',' ',' ',' ',' ',' ',
                'I','I','I','I','I','I','I','I',
                'I','I','I','I','I','I','I','I',
                'I','I','I','I','I','I','I','I',

                ' ',' ',' ',' ',' ',' ',' ',' ',
                'I','I','I','I','I','I','I','I',

            };
            return inv;
        }
    }

    public override void SetSlotTypes() {
        AddSlot('C', typeof(ChestInventorySlot));
        AddSlot('I', typeof(ChestStandardInventorySlot));
    }

    /// <summary>
    /// Sends the coordinates set by Load, then the compressed chest data, under message id 26. The
    /// player's items are written back to StandardInventoryManager only after the packet is sent.
    /// </summary>
    public override void OnInventoryClose() {
        BlitzBit.BlitPacket p = new BlitzBit.BlitPacket();
        p.Append(currentX);
        p.Append(currentY);
        p.Append(currentZ);
        p.Append(GetData());
        Network.tcpClient.Send(26, p.ToArray());
        Mimic_Push();
    }

    public int currentX;
    public int currentY;
    public int currentZ;

    public override void OnRender() {
        
    }
    
    public override void OnAwake() {
        instance = this;
    }

    public override void OnStart() {
        
    }

    /// <summary>
    /// SetData overwrites only slots that it reads a complete record for, and slots past the data
    /// keep their old values. That is why Clear runs first.
    /// </summary>
    public void Load(int x, int y, int z, byte[] data) {
        currentX = x;
        currentY = y;
        currentZ = z;
        Debug.Log("loading chest :: " + data.Length);
        Clear ();
        SetData(data);
        Mimic_Fetch();
    }

    /// <summary>
    /// Each slot writes a 2-byte length followed by its item bytes, and an empty slot writes length
    /// 0 with no bytes. Example: an empty slot, then an item that serializes to 5 bytes, gives 2 +
    /// 0 + 2 + 5 = 9 bytes before compression.
    /// </summary>
    public byte[] GetData() {
        List<byte> retn = new List<byte>();
        for (int i = 0; i < chestSlots.Count; i++) {
            byte[] itemData = new byte[0];
            if (chestSlots[i].data != null) {
                itemData = chestSlots[i].data.Serialize();
            }
            byte[] itemDataLength = System.BitConverter.GetBytes((ushort)itemData.Length);
            for (int j = 0; j < itemDataLength.Length; j++) {
                retn.Add(itemDataLength[j]);
            }
            for (int j = 0; j < itemData.Length; j++) {
                retn.Add(itemData[j]);
            }
        }
        return Bratevan.Compression.GZipCompression.Compress(retn.ToArray());
    }

    public void SetData(byte[] data) {
        data = Bratevan.Compression.GZipCompression.Decompress(data);
        int index = 0;
        int slot = 0;
        // The loop needs two bytes for the next header and a free chest slot. If the data runs
        // out, the remaining slots are left unchanged.
        while (index + 2 <= data.Length && slot < chestSlots.Count) {
            ushort itemDataLength = System.BitConverter.ToUInt16(data, index);
            index += 2;
            // A length longer than the bytes that remain ends decoding, so a cut-off record is
            // never partly read.
            if (itemDataLength > data.Length - index) {
                break;
            }
            byte[] itemDataSegment = new byte[itemDataLength];
            System.Buffer.BlockCopy(data, index, itemDataSegment, 0, itemDataLength);
            index += itemDataLength;
            ItemBase obj = new ItemBase();
            // A zero-length record stands for an empty slot, and the ItemBase created above is
            // dropped.
            if (itemDataSegment.Length == 0) {
                obj = null;
            } else {
                obj.Deserialize(itemDataSegment);
            }
            chestSlots[slot].data = obj;
            slot++;
        }
        Render();
    }
    
    /// <summary>
    /// Reads the player's inventory in the same record format as SetData and decodes it into
    /// standardSlots in list order.
    /// </summary>
    public void Mimic_Fetch() {
        byte[] data = StandardInventoryManager.instance.GetData();
        data = Bratevan.Compression.GZipCompression.Decompress(data);
        int index = 0;
        int slot = 0;
        while (index + 2 <= data.Length && slot < standardSlots.Count) {
            ushort itemDataLength = System.BitConverter.ToUInt16(data, index);
            index += 2;
            if (itemDataLength > data.Length - index) {
                break;
            }
            byte[] itemDataSegment = new byte[itemDataLength];
            System.Buffer.BlockCopy(data, index, itemDataSegment, 0, itemDataLength);
            index += itemDataLength;
            ItemBase obj = new ItemBase();
            if (itemDataSegment.Length == 0) {
                obj = null;
            } else {
                obj.Deserialize(itemDataSegment);
            }
            standardSlots[slot].data = obj;
            slot++;
        }
        Render();
    }

    /// <summary>
    /// The reverse of Mimic_Fetch: the player slots are encoded exactly as GetData encodes chest
    /// slots and handed to StandardInventoryManager.
    /// </summary>
    public void Mimic_Push() {
        List<byte> retn = new List<byte>();
        for (int i = 0; i < standardSlots.Count; i++) {
            byte[] itemData = new byte[0];
            if (standardSlots[i].data != null) {
                itemData = standardSlots[i].data.Serialize();
            }
            byte[] itemDataLength = System.BitConverter.GetBytes((ushort)itemData.Length);
            for (int j = 0; j < itemDataLength.Length; j++) {
                retn.Add(itemDataLength[j]);
            }
            for (int j = 0; j < itemData.Length; j++) {
                retn.Add(itemData[j]);
            }
        }
        byte[] data = Bratevan.Compression.GZipCompression.Compress(retn.ToArray());
        StandardInventoryManager.instance.SetData(data);
    }

}
