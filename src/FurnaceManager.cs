/*
 * Runs the open furnace: it keeps the block coordinates and the time the current item started,
 * while the three slots live in FurnaceInventoryManager's static slots. LoadData and GetData read
 * and write the same layout: for fuel, input and output a UInt16 flag, with 1 followed by the
 * item's bytes, then inputTime as a single and inputDay as an Int32. Update smelts one input item
 * per elapsed smeltTime and uses one fuel item each time.
 */
using BlitzBit;
using BufferSharp;
using UnityEngine;
using Torlelix.Data.Blocks;

public class FurnaceManager : MonoBehaviour
{
    public static FurnaceManager instance;

    public UnityEngine.UI.Slider progressBar;
    public UnityEngine.UI.Slider fuelBar;

    public float inputTime = 0f;
    public int inputDay = 0;
    public int x;
    public int y;
    public int z;

    void Awake()
    {
        instance = this;
    }

    public void LoadData(int x, int y, int z, byte[] data)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        // Reset first, so null or empty data leaves an empty furnace with zeroed timing.
        fuelSlot.data = null;
        inputSlot.data = null;
        outputSlot.data = null;
        inputTime = 0f;
        inputDay = 0;
        FurnaceInventoryManager.instance.Render();

        if (data == null)
        {
            return;
        }
        if (data.Length == 0)
        {
            return;
        }
        BufferBuilder builder = new BufferBuilder(data);
        // Any flag other than 1 leaves the slot empty and reads no item bytes.
        if (builder.GetUInt16() == 1)
        {
            ItemBase item = new ItemBase();
            item.Deserialize(builder.GetByteArray());
            fuelSlot.data = item;
        }
        if (builder.GetUInt16() == 1)
        {
            ItemBase item = new ItemBase();
            item.Deserialize(builder.GetByteArray());
            inputSlot.data = item;
        }
        if (builder.GetUInt16() == 1)
        {
            ItemBase item = new ItemBase();
            item.Deserialize(builder.GetByteArray());
            outputSlot.data = item;
        }
        inputTime = builder.GetSingle();
        inputDay = builder.GetInt32();
        FurnaceInventoryManager.instance.Render();
    }

    public byte[] GetData()
    {
        BufferSharp.BufferBuilder builder = new BufferSharp.BufferBuilder();
        builder.Append((ushort)(fuelSlot.isEmpty ? 0 : 1));
        if (fuelSlot.isEmpty == false)
        {
            builder.Append(fuelSlot.data.Serialize());
        }
        builder.Append((ushort)(inputSlot.isEmpty ? 0 : 1));
        if (inputSlot.isEmpty == false)
        {
            builder.Append(inputSlot.data.Serialize());
        }
        builder.Append((ushort)(outputSlot.isEmpty ? 0 : 1));
        if (outputSlot.isEmpty == false)
        {
            builder.Append(outputSlot.data.Serialize());
        }
        builder.Append(inputTime);
        builder.Append(inputDay);
        return builder.ToArray();
    }

    public InventorySlot fuelSlot
    {
        get { return FurnaceInventoryManager.fuelSlot; }
    }

    public InventorySlot inputSlot
    {
        get { return FurnaceInventoryManager.inputSlot; }
    }

    public InventorySlot outputSlot
    {
        get { return FurnaceInventoryManager.outputSlot; }
    }

    float smeltTime
    {
        get
        {
            if (FurnaceFunctions.GetStrength(fuelSlot.data) != 0f)
            {
                // E.g. FuelStrength 8 gives 1024 / 8 = 128 clock units; a strength of 0 falls back
                // to 1024.
                return 1024f / FurnaceFunctions.GetStrength(fuelSlot.data);
            }
            return 1024f;
        }
    }

    void Update()
    {
        // Cleared every frame so the bar reads 0 whenever a check below returns early.
        progressBar.value = 0f;
        if (!fuelSlot.isEmpty)
        {
            // Scaled against 64, so 32 fuel items show half.
            fuelBar.value = fuelSlot.data.amount / 64f;
        }
        else
        {
            fuelBar.value = 0f;
        }
        if (fuelSlot.isEmpty || inputSlot.isEmpty)
        {
            return;
        }
        if (FurnaceFunctions.FuelIsGood(fuelSlot.data)==false)
        {
            return;
        }
        // Smelting waits while the output holds something the result cannot merge into.
        if (outputSlot.isEmpty == false && outputSlot.CanMerge(FurnaceFunctions.GetResult(inputSlot.data)) == false)
        {
            return;
        }
        // Elapsed time counts a day as 1440 clock units; with 1300 on day 0 stored and a clock of
        // 100 on day 1, that is 1540 - 1300 = 240, short of a smeltTime of 256.
        double inputCount = ((double)inputDay * 1440 + inputTime);
        double totalCount = ((double)Epoch.DayCount * 1440 + Epoch.Day);
        progressBar.value = (float)(totalCount - inputCount) / smeltTime;
        if ((totalCount - inputCount) > smeltTime)
        {
            // Restarting from the current clock makes the next item wait a full smeltTime.
            inputTime = Epoch.Day;
            inputDay = Epoch.DayCount;
            if (outputSlot.isEmpty)
            {
                outputSlot.data = FurnaceFunctions.GetResult(inputSlot.data);
            }
            else
            {
                outputSlot.TakeFrom(FurnaceFunctions.GetResult(inputSlot.data), 64);
            }
            inputSlot.data.amount -= 1;
            // Cleared at zero so the slot reads as empty and smelting stops.
            if (inputSlot.data.amount < 1)
            {
                inputSlot.data = null;
            }
            fuelSlot.data.amount -= 1;
            if (fuelSlot.data.amount < 1)
            {
                fuelSlot.data = null;
            }
            FurnaceInventoryManager.instance.Render();
        }
    }
}
