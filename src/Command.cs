/*
 * Runs chat commands that give items or blocks by name, summon a creature above the player, or
 * teleport the player to spawn or to given coordinates. Arguments start at args[1], and every
 * outcome is reported through ChatManager, red for failure and magenta for success. Both teleports
 * follow one order: show the loading screen, reset the floating origin, move the player, then load
 * chunks.
 */
using System;
using Torlelix.Data.Blocks;
using Torlelix.Data.Items;
using Torlelix.FloatingOrigin;
using UnityEngine;

public static class Command
{
	public static class General
	{
		public static void Give(string[] args)
		{
			// Expects args[1] as the name and args[2] as the amount.
			if (args.Length < 3)
			{
				ChatManager.Append("Failed to Give: Incorrect arguments!", Color.red);
				return;
			}

			try
			{
				// Underscores stand for spaces, so a_b matches an entry named "a b". Items are
				// searched before blocks, so a name found in both gives the item.
				string name = args[1].Replace('_', ' ');
				foreach (var item in ItemIndex.itemData.Values)
				{
					if (item.Name != name)
						continue;

					var itemBase = new ItemBase();
					itemBase.isTexture = true;
					itemBase.typeId = Types.Thing;
					itemBase.stackable = item.Stackable;
					itemBase.maxStackSize = item.MaxStackSize;
					// A non-numeric amount throws here, before anything is added, and ends at the
					// failure message below.
					itemBase.amount = int.Parse(args[2]);
					itemBase.percent = item.defaultPercent;
					itemBase.StorageType = (byte)InventoryType.Standard;
					itemBase.Id = item.Id;
					itemBase.durabCurrent = item.defaultDurabCurrent;
					itemBase.durabOriginal = item.defaultDurabOriginal;
					itemBase.Name = item.Name;
					itemBase.Description = item.Description;
					itemBase.TextureName = item.TextureName;
					itemBase.WoodSharpness = item.WoodSharpness;
					itemBase.StoneSharpness = item.StoneSharpness;
					itemBase.SoilSharpness = item.SoilSharpness;
					itemBase.OtherSharpness = item.OtherSharpness;
					itemBase.Damage = item.Damage;
					StandardInventoryManager.instance.AddInverse(itemBase);

					ChatManager.Append("Gave "+args[1]+".", Color.magenta);
					return;
				}

				foreach (var item in Argosy.blockData.Values)
				{
					if (item.Name != name)
						continue;

					// Block amounts must fit a ushort (0 to 65535); anything else throws and is
					// reported as a failure.
					StandardInventoryManager.instance.AddInverse(new BlockItem(item.Id, ushort.Parse(args[2])));

					ChatManager.Append("Gave "+args[1]+".", Color.magenta);
					return;
				}
			}
			catch {}

			ChatManager.Append("Failed to Give: Incorrect arguments!", Color.red);
		}

		public static void Spawn()
		{
			LoadingScreen.instance.Show("Teleporting to Spawn..");
			Origin.ReturnToOrigin();
			PlayerRef.transform.position = new Vector3(0, 24, 0);
			LoadingScreen.instance.LoadChunks();
		}

		public static void Summon(string[] args)
		{
			if (args.Length < 2)
			{
				ChatManager.Append("Failed to Summon: Incorrect arguments!", Color.red);
				return;
			}

			// No name maps to entity index 1.
			int entityIdx = 0;

			switch (args[1])
			{
				case "pig":			entityIdx = 0; break;
				case "chicken":		entityIdx = 2; break;
				case "cow":			entityIdx = 3; break;
				case "zombie":		entityIdx = 4; break;
				case "hellzombie":	entityIdx = 5; break;

				default:
				{
					ChatManager.Append("Failed to Summon: '"+args[1]+"' is not real!", Color.red);
					return;
				}
			}

			// Spawns three units above the player, converting the Unity position into the offset
			// space CreateEntity takes, with an empty data array.
			DriftureManager.CreateEntity(entityIdx, Origin.UnityToOffset(PlayerRef.transform.position + new Vector3(0, 3, 0)), new byte[0]);
			ChatManager.Append("Summoned a "+args[1]+".", Color.magenta);
		}

		public static void Teleport(string[] args)
		{
			if (args.Length < 4 || !float.TryParse(args[1], out float x) || !float.TryParse(args[2], out float y) || !float.TryParse(args[3], out float z))
			{
				ChatManager.Append("Failed to Teleport: Incorrect teleportation arguments!", Color.red);
				return;
			}

			LoadingScreen.instance.Show("Teleporting to "+args[1]+" "+args[2]+" "+args[3]+"..");
			Origin.ReturnToOrigin();
			PlayerRef.transform.position = new Vector3(x, y, z);
			LoadingScreen.instance.LoadChunks();
		}
	}
}
