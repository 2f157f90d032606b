/*
 * Drives the local player in new worlds and checks walking and jumping, fall and hazard damage,
 * digging, placing, death and respawn, and the day clock. The position helpers round the body's
 * Unity position and subtract the floating origin's offset to get whole world cells, so tests can
 * address World.EditBlock and World.data around the player. Each test starts with Play, which
 * waits until the body is grounded before any block is edited or any key is held.
 */
using System.Linq;
using SubsistionInternal;
using Torlelix.Core;
using Torlelix.FloatingOrigin;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// The helpers below read the body's live position on every access, so each use reflects where
    /// the player is at that moment.
    /// </summary>
    static Transform Body => PlayerRef.transform;
    static bool Grounded => Body.GetComponent<CharacterController>().isGrounded;
    static int X => Mathf.RoundToInt(Body.position.x) - Origin.worldX;
    static int Z => Mathf.RoundToInt(Body.position.z) - Origin.worldZ;
    /// <summary>
    /// The body's centre stands 1.5 above the cell it rests on, so a body at y 71.5 gives Ground
    /// 70; the feet's cell is Ground + 1.
    /// </summary>
    static int Ground => Mathf.RoundToInt(Body.position.y - 1.5f) - Origin.worldY;
    /// <summary>
    /// Uses the head's own transform rather than a fixed offset from the body, so Eyes is the cell
    /// the look starts from.
    /// </summary>
    static int Eyes => Mathf.RoundToInt(PlayerRef.head.position.y) - Origin.worldY;

    // A new world with a fixed seed, so the ground under the spawn is dry land.
    static void Play(string world)
    {
        Game.PlayNewWorld(world);
        Assert.True(Game.WaitUntil(() => Grounded, 90));
    }

    /// <summary>
    /// Sums the amounts across every hotbar slot that holds this id with the same block flag, so a
    /// stack split over slots counts once; this is 0 when nothing matches.
    /// </summary>
    static int Held(ushort id, bool block) => HotbarInventoryManager.slots.Where(s => s.data != null && s.data.Id == id && s.data.IsBlock == block).Sum(s => s.data.amount);

    // A dirt block two cells ahead at eye height, behind water, which the look passes through.
    static void Wall()
    {
        World.EditBlock(X, Eyes, Z + 2, 1);
        World.EditBlock(X, Eyes, Z + 1, 3);
    }

    // On the ground and still: a push kept from an earlier world (Knockback) has died away.
    static bool AtRest()
    {
        // Compares positions taken 0.1 apart, so sliding that is still going on fails the check
        // even while the body is grounded.
        Vector3 before = Body.position;
        Game.Run("wait 0.1");
        return Grounded && Vector3.Distance(before, Body.position) < 0.0001f;
    }

    static void Lift(float height)
    {
        Body.position += new Vector3(0, height, 0);
        // Waiting for the body to leave the ground and then land again keeps the check from
        // passing on a frame before the lift has taken effect.
        Assert.True(Game.WaitUntil(() => !Grounded) && Game.WaitUntil(() => Grounded));
    }

    [Fact]
    public void ANewWorldsFirstJoinIsAtFullHealth()
    {
        Play("join");
        Assert.Equal(20, SubsistionHealthManager.health);
    }

    [Fact]
    public void WMovesThePlayerAndSpaceJumps()
    {
        Play("walk");
        // Clears a space two cells high for three cells ahead, so the walk forward is never
        // blocked.
        for (int y = 0; y < 2; y++)
            for (int z = 1; z < 4; z++)
                World.EditBlock(X, Ground + 1 + y, Z + z, 0);
        Assert.True(Game.WaitUntil(AtRest));
        Vector3 start = Body.position;

        Game.Run("key W 30");
        // Holding W moves the body only along z, by 1.5 to 2.5, with no sideways drift.
        Assert.InRange(Body.position.z - start.z, 1.5f, 2.5f);
        Assert.InRange(Body.position.x - start.x, -0.001f, 0.001f);

        Assert.True(Game.WaitUntil(() => Grounded));
        float ground = Body.position.y;
        Game.Run("key Space 10");
        Assert.True(Body.position.y > ground + 0.8f);
        Assert.True(Game.WaitUntil(() => Grounded));
        // A plain jump lands back at the same height to three decimals and costs no health.
        Assert.Equal(ground, Body.position.y, 3);
        Assert.Equal(20, SubsistionHealthManager.health);
    }

    [Fact]
    public void AFallOfMoreThanFourBlocksCostsHealth()
    {
        Play("fall");
        // A lift of 3 lands without damage; a lift of 10 has to take the health from 20 down to 14
        // or 15.
        Lift(3);
        Assert.Equal(20, SubsistionHealthManager.health);
        Lift(10);
        Assert.InRange(SubsistionHealthManager.health, 14, 15);
    }

    // A solid block in the head's cell smothers, water there drowns once the air runs out, lava at the feet burns.
    [Fact]
    public void SmotheringDrowningAndLavaCostHealth()
    {
        Play("hazards");
        int health = SubsistionHealthManager.health;
        World.EditBlock(X, Eyes, Z, 1);
        // A solid block in the head's cell costs 2 health.
        Assert.True(Game.WaitUntil(() => SubsistionHealthManager.health == health - 2));
        Assert.Contains("Smother Effect: smothering", Game.Run("show"));

        World.EditBlock(X, Eyes, Z, 3);
        // Water replacing that block must switch the effect shown from smothering to drowning.
        Assert.True(Game.WaitUntil(() => Game.Run("show") is string s && s.Contains("Drown Effect: drowning") && !s.Contains("smothering")));
        health = SubsistionHealthManager.health;
        float under = Time.time;
        Assert.True(Game.WaitUntil(() => SubsistionHealthManager.health < health));
        // No drowning damage comes before more than 18 time units underwater, and when it comes
        // the air bar is empty.
        Assert.True(Time.time - under > 18);
        Assert.Equal(health - 2, SubsistionHealthManager.health);
        Assert.Contains("Air Bar: 0/20", Game.Run("show"));

        World.EditBlock(X, Eyes, Z, 0);
        Assert.True(Game.WaitUntil(() => !Game.Run("show").Contains("drowning")));
        health = SubsistionHealthManager.health;
        // Block 29 is put in the feet's cell (Ground + 1), not the head's cell.
        World.EditBlock(X, Ground + 1, Z, 29);
        Assert.True(Game.WaitUntil(() => SubsistionHealthManager.health == health - 8));
    }

    [Fact]
    public void ATeleportOntoTheSurfaceEndsStandingOnIt()
    {
        Play("tp");
        // A surface block of odd height two columns over: the loading screen leaves the body half a block inside it.
        int x = X + 2, y = Ground + 20;
        // Scans down from 20 cells above the ground to the highest solid cell in that column.
        while (World.data[x, y, Z] == 0)
            y--;
        // An even height gets one more block on top, so the surface is always odd; the teleport
        // goes to the cell just above it.
        if (y % 2 == 0)
            World.EditBlock(x, ++y, Z, 1);
        Game.Chat("/tp " + x + " " + (y + 1) + " " + Z);
        Assert.True(Game.WaitUntil(() => !LoadingScreen.instance.loadingScreen.activeSelf, 60));
        // Within 2, the body must end up grounded with its centre 1.5 above the surface cell,
        // which shows it has left the half-block overlap.
        Assert.True(Game.WaitUntil(() => Grounded && Mathf.Abs(Body.position.y - (y + 1.5f)) < 0.01f, 2));
        Assert.Equal(x, X);
        Assert.Equal(20, SubsistionHealthManager.health);
    }

    [Fact]
    public void HoldingTheLeftButtonBreaksDirtAfterItsDigTimeAndPicksItUp()
    {
        Play("dig");
        int x = X, y = Ground, z = Z;
        World.EditBlock(x, y, z, 1);
        // A large negative pitch turns the look straight down at the block under the feet.
        Game.Run("look 0 -1000");

        // Holding the button for 30 does not yet break dirt; another 50, 80 in all, does, and the
        // one block dropped is picked up.
        Game.Run("mouse 0 30");
        Assert.Equal(1, World.data[x, y, z]);
        Game.Run("mouse 0 50");
        Assert.Equal(0, World.data[x, y, z]);
        Assert.True(Game.WaitUntil(() => Held(1, true) == 1));
    }

    [Fact]
    public void ABlockTheHandCannotCollectBreaksWithoutADrop()
    {
        Play("stone");
        int x = X, y = Ground, z = Z;
        World.EditBlock(x, y, z, 6);
        Game.Run("look 0 -1000");

        // Holding for 245 breaks block 6, yet after 3 more nothing of id 4 or 6 is in the hotbar.
        Game.Run("mouse 0 245");
        Assert.Equal(0, World.data[x, y, z]);
        Game.Run("wait 3");
        Assert.Equal(0, Held(4, true) + Held(6, true));
    }

    [Fact]
    public void TheRightButtonPlacesTheSelectedBlockAndOpensACraftingTable()
    {
        Play("place");
        Game.Chat("/give CraftingTable_Block 1");
        Wall();
        Game.Run("key Alpha1");

        Game.Run("mouse 1");
        // Block 8 goes into the water cell in front of the wall, since the look passes through the
        // water; the single table given is then used up.
        Assert.Equal(8, World.data[X, Eyes, Z + 1]);
        Assert.Equal(0, Held(8, true));
        Assert.False(InventoryMenuController.menuActive);

        // A second right click, now aimed at the placed table, opens its crafting menu and places
        // nothing.
        Game.Run("mouse 1");
        Assert.True(InventoryMenuController.instance.Crafting.rootObject.activeSelf);
    }

    [Fact]
    public void ATorchIsPlacedWithTheRightButton()
    {
        Play("torch");
        Game.Chat("/give Torch 4");
        Wall();
        Game.Run("key Alpha1");

        Game.Run("mouse 1");
        Assert.Equal(20, World.data[X, Eyes, Z + 1]);
        // Of the four torches given, one is placed as block 20 and three stay held as item 8,
        // counted with the block flag off.
        Assert.Equal(3, Held(8, false));
    }

    // Looking down, no solid block goes into the feet's cell; looking ahead, none into a torch in the head's cell.
    [Fact]
    public void TheRightButtonPlacesNothingIntoTheBodyOrATorchInTheHeadsCell()
    {
        Play("inside");
        Game.Chat("/give Dirt_Block 1");
        Game.Run("key Alpha1");
        int x = X, feet = Ground + 1, z = Z;

        Game.Run("look 0 -45");
        Game.Run("mouse 1");
        // Nothing is placed and the dirt stays in hand.
        Assert.Equal(0, World.data[x, feet, z]);
        Assert.Equal(1, Held(1, true));

        Game.Run("look 0 45");
        World.EditBlock(X, Eyes, Z, 20);
        Game.Run("mouse 1");
        Assert.Equal(20, World.data[X, Eyes, Z]);
        Assert.Equal(1, Held(1, true));
    }

    [Fact]
    public void HealthAtZeroDropsTheInventoryAndRespawnsThePlayer()
    {
        Play("death");
        Game.Chat("/give Dirt_Block 5");
        Assert.Equal(5, Held(1, true));

        // A loss of 19 leaves 1 health and no respawn; the next 1 reaches zero and starts the
        // respawn at once.
        Subsistion.DecreaseHealth(19);
        Assert.False(LoadingScreen.instance.loadingScreen.activeSelf);
        Subsistion.DecreaseHealth(1);

        Assert.True(LoadingScreen.instance.loadingScreen.activeSelf);
        Assert.Equal(20, SubsistionHealthManager.health);
        // Health is back at 20 and the dirt is gone from the hotbar, while a floating item entity
        // appears in the world.
        Assert.Equal(0, Held(1, true));
        Assert.True(Game.WaitUntil(() => Object.FindObjectOfType<FloatingItemEntity>() != null));
        Assert.True(Game.WaitUntil(() => !LoadingScreen.instance.loadingScreen.activeSelf, 90));
        Assert.True(Game.WaitUntil(() => Grounded));
        Assert.Equal(20, SubsistionHealthManager.health);
    }

    [Fact]
    public void TheDayClockFollowsTheServerAndTheSkyAndLightTurnToNight()
    {
        Play("night");
        Welkien sky = Object.FindObjectOfType<Welkien>();
        // Waits for daytime first, so the sky colour and light level saved next are daytime
        // values.
        Assert.True(Game.WaitUntil(() => Config.Runtime.Values.IsDay));
        Color day = sky.sky;
        float light = WelkienLighting.instance.ambientLevel;

        // Held at minute 1100 until the sky turns, over a reply of the server's clock that may come meanwhile.
        Assert.True(Game.WaitUntil(() => { Epoch.Day = 1100; return !Config.Runtime.Values.IsDay && sky.sky.b < day.b / 2 && WelkienLighting.instance.ambientLevel < light / 2; }));
        // The sky's colour must also be the first vertex colour of its mesh.
        Assert.Equal(sky.sky, sky.GetComponent<MeshFilter>().mesh.colors[0]);

        // Left alone, the clock passes midnight back under 1000 and day comes back, within a limit
        // of 40.
        Assert.True(Game.WaitUntil(() => Epoch.Day < 1000 && Config.Runtime.Values.IsDay, 40));
    }
}
