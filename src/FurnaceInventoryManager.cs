/*
 * Furnace screen manager. It lays out one input, one fuel and one output slot above 32
 * player-inventory slots, and maps each layout character to a slot type. As on the crafting
 * screen, the player slots mirror StandardInventoryManager: Mimic_Fetch runs on open and
 * Mimic_Push on close. On close the manager also sends the furnace's position and FurnaceManager's
 * data over TCP. The three furnace slots are kept in static fields that the slot components set
 * and clear themselves.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
public class FurnaceInventoryManager : InventoryManager
{
public static FurnaceInventoryManager instance;
public static List<FurnaceStandardInventorySlot> standardSlots = new List<FurnaceStandardInventorySlot>();
/// <summary>
/// Each of these fields is set by its slot's Start and reset to null in OnDestroy, so it is null
/// whenever that slot is not alive.
/// </summary>
public static FurnaceInputInventorySlot inputSlot;
public static FurnaceOutputInventorySlot outputSlot;
public static FurnaceFuelInventorySlot fuelSlot;


public override Inventory inventory
{
                get
                {
                                Inventory i = new Inventory();

                                i.spacing = new Vector2(4, 4);
                                i.slotSize = new Vector2(32, 32);
                                i.gridSize = new Vector2(8, 9);
                                i.textureSize = new Vector2(30, 30);
                                i.fontSize = 10;
                                i.fontAlignment = TextAnchor.LowerRight;


                                // Input 'I' is at row 0, column 3, fuel 'F' is two rows below it,
                                // and output 'O' is at row 1, column 6. The 'L' rows match the
                                // crafting layout.
                                i.slots =
                                            new char[]
                                            {
                                                                        ' ', ' ', ' ', 'I', ' ', ' ', ' ', ' ',
                                                                        ' ', ' ', ' ', ' ', ' ', ' ', 'O', ' ',
                                                                        ' ', ' ', ' ', 'F', ' ', ' ', ' ', ' ',
                                                                        ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ',

                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',
                                                                        ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ',
                                                                        'L', 'L', 'L', 'L', 'L', 'L', 'L', 'L',

                                                }
                                ;

                                return i;
                }
}


public override void SetSlotTypes()
{
                this.AddSlot('I', typeof(FurnaceInputInventorySlot));
                this.AddSlot('O', typeof(FurnaceOutputInventorySlot));
                this.AddSlot('F', typeof(FurnaceFuelInventorySlot));
                this.AddSlot('L', typeof(FurnaceStandardInventorySlot));
}

public override void OnInventoryClose()
{
                // The mirrored slots are pushed back first. The input, fuel and output items are
                // not handed to the player here.
                this.Mimic_Push();




                //send data to server to set furnace
                BlitzBit.BlitPacket bp = new BlitzBit.BlitPacket();

                // The packet holds x, y and z, then the furnace data, so whatever reads message 31
                // has to take the fields in that order.
                bp.Append(FurnaceManager.instance.x);
                bp.Append(FurnaceManager.instance.y);
                bp.Append(FurnaceManager.instance.z);

                
                bp.Append(FurnaceManager.instance.GetData());

                Network.tcpClient.Send(31, bp.ToArray());


}


public override void OnRender()
{
                
}



public override void OnAwake()
{
                instance = this;
}

public override void OnStart()
{
    
}

public override void OnInventoryOpen()
{
                this.Mimic_Fetch();
}




//fill standardslots from the standard inventory
public void Mimic_Fetch()
{
                // Same format as on the crafting screen: the decompressed data is a run of
                // records, each a 2-byte BitConverter length followed by that many bytes, with
                // length 0 meaning an empty slot. Example: a 3-byte item reads as 3 0 plus its
                // bytes on a little-endian machine.
                byte[] finData = StandardInventoryManager.instance.GetData();
                finData = Bratevan.Compression.GZipCompression.Decompress(finData);

                int byteIndex = 0;
                int slotIndex = 0;
                while (byteIndex < finData.Length)
                {
                                ushort length = System.BitConverter.ToUInt16(finData, byteIndex);
                                byteIndex += 2;

                                byte[] itemData = new byte[length];
                                System.Buffer.BlockCopy(finData, byteIndex, itemData, 0, length);
                                byteIndex += length;

                                ItemBase item = new ItemBase();

                                if (itemData.Length == 0)
                                {
                                                item = null;
                                }
                                else
                                {
                                                item.Deserialize(itemData);
                                }

                                // Records fill standardSlots in list order, which is the order the
                                // slots' Start ran, so there may be no more records than slots.
                                standardSlots[slotIndex].data = item;
                                slotIndex += 1;
                }
                this.Render();
}
//push standardslots to the standard inventory
public void Mimic_Push()
{
                List<byte> data = new List<byte>();
                for(int i = 0; i < standardSlots.Count; i++)
                {
                                byte[] bytes = new byte[0];

                                // An empty slot still writes a zero length, so record positions
                                // line up with slots on the next fetch.
                                if(standardSlots[i].data != null)
                                {
                                                bytes = standardSlots[i].data.Serialize();
                                }


                                // The ushort cast limits one serialized item to 65535 bytes.
                                byte[] length = System.BitConverter.GetBytes((ushort)bytes.Length);
                                for (int j = 0; j < length.Length; j++)
                                {
                                                data.Add(length[j]);
                                }

                                for (int j = 0; j < bytes.Length; j++)
                                {
                                                data.Add(bytes[j]);
                                }
                }
                byte[] finData = Bratevan.Compression.GZipCompression.Compress(data.ToArray());

                
                StandardInventoryManager.instance.SetData(finData);
}
}
