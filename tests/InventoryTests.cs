// Inventories through the game: /give, the inventory screen, clicks, crafting, the chest, the furnace and dropping.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Searches inactive objects as well, by the name "&lt;manager&gt;InventoryManager Slot
    /// &lt;index&gt;"; Array.Find gives null when no slot has that name, and Item then throws.
    /// </summary>
    static InventorySlot Slot(string manager, int index) =>
        Array.Find(UnityEngine.Object.FindObjectsOfType<InventorySlot>(true), s => s.name == manager + "InventoryManager Slot " + index);

    /// <summary>
    /// Null when the slot is empty, which the tests assert on.
    /// </summary>
    static ItemBase Item(string manager, int index) => Slot(manager, index).data;

    /// <summary>
    /// The stack held on the cursor, null when nothing is held.
    /// </summary>
    static ItemBase Held => InventorySelector.instance.data;

    /// <summary>
    /// Unlike Game.Chat's fixed 0.2-second wait, this waits until the chat field has been cleared,
    /// a sign that the message was sent.
    /// </summary>
    static void Give(string what)
    {
        Game.Run("key T");
        Game.Run("type Message /give " + what);
        Game.Run("key Return");
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectOfType<ChatManager>().messageField.text == ""));
    }

    /// <summary>
    /// A negative number right-clicks the slot of its absolute value: -32 gives "click
    /// StandardInventoryManager Slot 32 right"; slot 0 can only be left-clicked, since -0 is 0.
    /// </summary>
    static void Click(string manager, params int[] slots)
    {
        foreach (int slot in slots)
            Game.Run("click " + manager + "InventoryManager Slot " + Math.Abs(slot) + (slot < 0 ? " right" : ""));
    }

    // A new world with the ground in front of the player levelled, where the block selected with key 1 is placed and then used.
    static void PlaceAndOpen(string kind)
    {
        Game.PlayNewWorld("Blocks", "99949660");
        // One levelled cell is enough for the placed block.
        Game.Level(1);
        Give(kind + "_Block 1");
        Game.Run("key Alpha1");
        // Looking 30 degrees down aims at the levelled cell: the first right click places the
        // block, which empties slot 71, and the second uses it.
        Game.Run("look 0 -30");
        Game.Run("mouse 1");
        Assert.Null(Item("Standard", 71));
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
    }

    [Fact]
    public void GivePutsItemsInTheInventory()
    {
        Game.PlayNewWorld("Give");
        Give("Oak_Plank_Block 60");
        Give("Oak_Plank_Block 10");
        Give("Stick 3");
        // 60 + 10 planks make 70, which fill slot 71 to 64 and put the other 6 in slot 70.
        Assert.Equal(new[] { 64, 6 }, new[] { Item("Standard", 71).amount, Item("Standard", 70).amount });
        Assert.Equal(15, Item("Standard", 70).Id);
        Assert.True(Item("Standard", 69).IsThing);
        // The sticks appear in show's output as hotbar slot 5, holding 3.
        Assert.Contains("[HotbarInventoryManager Slot 5] stick 3", Game.Run("show"));
    }

    [Fact]
    public void EOpensTheInventory()
    {
        Game.PlayNewWorld("Open");
        Game.Run("key E");
        Assert.True(InventoryMenuController.menuActive);
        Assert.Contains("[StandardInventoryManager Slot 71]", Game.Run("show"));
        Game.Run("key E");
        Assert.DoesNotContain("[StandardInventoryManager Slot 71]", Game.Run("show"));
    }

    [Fact]
    public void ClicksMoveMergeAndSplitStacks()
    {
        Game.PlayNewWorld("Clicks");
        Give("Oak_Plank_Block 9");
        Game.Run("key E");
        // A left click picks up the stack from 71 and a second one puts it down in 32.
        Click("Standard", 71, 32);
        Assert.Null(Item("Standard", 71));
        Assert.Equal(9, Item("Standard", 32).amount);
        // A right click takes half of 9, rounded up: 5 held, 4 left.
        Click("Standard", -32);
        Assert.Equal(new[] { 4, 5 }, new[] { Item("Standard", 32).amount, Held.amount });
        // Each right click on slot 33 puts down one: 2 there, 5 - 2 = 3 held.
        Click("Standard", -33, -33);
        Assert.Equal(new[] { 2, 3 }, new[] { Item("Standard", 33).amount, Held.amount });
        // The 3 held merge into the 4 already in slot 32, making 7, and the cursor empties.
        Click("Standard", 32);
        Assert.Equal(7, Item("Standard", 32).amount);
        Assert.Null(Held);
    }

    [Fact]
    public void ClickRules()
    {
        Game.PlayNewWorld("Rules");
        Give("Oak_Plank_Block 10");
        Give("Cobble_Block 5");
        Game.Run("key E");
        // A left click swaps stacks of different blocks, a right click puts none of them on the other.
        Click("Standard", 71, 70, -70);
        Assert.Equal(new[] { 15, 10, 4, 5 }, new[] { Item("Standard", 70).Id, Item("Standard", 70).amount, Held.Id, Held.amount });
        // A stack still held when the inventory closes goes back to it.
        Game.Run("key E");
        Assert.Null(Held);
        Assert.Equal(new[] { 4, 5 }, new[] { Item("Standard", 71).Id, Item("Standard", 71).amount });
    }

    [Fact]
    public void FourPlanksCraftACraftingTable()
    {
        Game.PlayNewWorld("Table");
        Give("Oak_Plank_Block 4");
        Game.Run("key E");
        // Picks up the 4 planks and right-clicks one into each of 11, 12, 19 and 20, the
        // two-by-two grid; the result shows in 22.
        Click("Standard", 71, -11, -12, -19, -20);
        Assert.Equal(8, Item("Standard", 22).Id);
        // Closing gives the planks back and leaves no table to take.
        Game.Run("key E");
        Game.Run("key E");
        Assert.Null(Item("Standard", 22));
        Click("Standard", 71, -11, -12, -19, -20);
        Click("Standard", 22);
        Assert.Equal(8, Held.Id);
        // Taking the result uses up the ingredients, so slot 11 is empty.
        Assert.Null(Item("Standard", 11));
    }

    [Fact]
    public void TheCraftingTableCraftsAWoodenPickaxe()
    {
        PlaceAndOpen("CraftingTable");
        Game.Run("key E");
        Give("Oak_Plank_Block 3");
        Give("Stick 2");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        // One plank each into 2, 3 and 4 and one stick each into 11 and 19, with the result in 14.
        Click("Crafting", 71, -2, -3, -4, 70, -11, -19);
        Assert.Equal("Wooden Pickaxe", Item("Crafting", 14).Name);
        // Closing gives the planks and sticks back and leaves no pickaxe to take.
        Game.Run("key E");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        Assert.Null(Item("Crafting", 14));
        Click("Crafting", 71, -2, -3, -4, 70, -11, -19);
        // Takes the pickaxe and puts it down in the emptied slot 71.
        Click("Crafting", 14, 71);
        Game.Run("key E");
        Assert.Equal("Wooden Pickaxe", Item("Standard", 71).Name);
    }

    [Fact]
    public void AChestKeepsItsItems()
    {
        PlaceAndOpen("Chest");
        Game.Run("key E");
        Give("Oak_Plank_Block 5");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        // Picks up the planks from slot 79 of the chest screen and puts them in chest slot 0, so
        // after closing, the player's slot 71 is empty.
        Click("Chest", 79, 0);
        Game.Run("key E");
        Assert.Null(Item("Standard", 71));
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        Assert.Equal(5, Item("Chest", 0).amount);
        // With every inventory slot taken, a shift click still moves an item into the chest.
        Game.Run("key E");
        for (int i = 0; i < 32; i++)
            Give("Wooden_Pickaxe 1");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        Game.Run("click ChestInventoryManager Slot 79 shift");
        // Chest slot 0 holds the planks, so the pickaxe goes to slot 1.
        Assert.Equal("Wooden Pickaxe", Item("Chest", 1).Name);
        Assert.Null(Item("Chest", 79));
    }

    [Fact]
    public void AFurnaceWithFuelSmeltsItsInput()
    {
        PlaceAndOpen("Furnace");
        Game.Run("key E");
        Give("Cobble_Block 2");
        Give("Coal 2");
        Game.Run("mouse 1");
        Assert.True(Game.WaitUntil(() => InventoryMenuController.menuActive));
        // Cobble goes into slot 3 and coal into slot 19; the output appears in slot 14.
        Click("Furnace", 71, 3, 70, 19);
        // A new world's clock starts on day 0; coal smelts an item in 1024 / 4 = 256 clock units, one a second.
        Assert.True(Game.WaitUntil(() => Item("Furnace", 14) != null, 300));
        // One of each is used up, so one cobble and one coal remain.
        Assert.Equal(new[] { 1, 1 }, new[] { Item("Furnace", 3).amount, Item("Furnace", 19).amount });
    }

    [Fact]
    public void QDropsTheSelectedHotbarItem()
    {
        Game.PlayNewWorld("Drop");
        Give("Oak_Plank_Block 3");
        Game.Run("key Alpha1");
        // Slot 71 is where key 1's hotbar item is kept, so dropping it empties that slot.
        Game.Run("key Q");
        Assert.Null(Item("Standard", 71));
        Assert.True(Game.WaitUntil(() => UnityEngine.Object.FindObjectOfType<FloatingItemEntity>() != null));
    }
}
