/*
 * Registers TCP packet handlers that turn server messages into UI and player effects. Two of them
 * open the chest or furnace menu and load the block position and contents sent with it, one
 * appends a chat line, and one applies damage and knockback to the local player. GameInitializer
 * calls Setup after Network.Setup.
 */
using BlitzBit;
using UnityEngine;

public static class EventDump
{
    public static void Setup()
    {
        Network.tcpClient.AddPacket(25, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);

            // Fields are read in order: x, y, z, then the byte payload.
            int x = packet.GetInt32();
            int y = packet.GetInt32();
            int z = packet.GetInt32();
            byte[] data = packet.GetByteArray();

            InventoryMenuController.instance.OpenMenu(InventoryType.Chest);
            ChestInventoryManager.instance.Load(x, y, z, data);
        });

        Network.tcpClient.AddPacket(28, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);
            ChatManager.Append(packet.GetString());
        });

        Network.tcpClient.AddPacket(29, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);

            int x = packet.GetInt32();
            int y = packet.GetInt32();
            int z = packet.GetInt32();
            byte[] data = packet.GetByteArray();

            InventoryMenuController.instance.OpenMenu(InventoryType.Furnace);
            FurnaceManager.instance.LoadData(x, y, z, data);
        });

        Network.tcpClient.AddPacket(35, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);
            string attackerName = packet.GetString();
            string victimName = packet.GetString();
            int damage = packet.GetInt32();

            // Hits from a player more than 16 units away from the local player are ignored.
            if ((PlayerRef.transform.position - PlayerManager.instance.GetPlayerPosition(attackerName)).magnitude > 16)
                return;

            Subsistion.DecreaseHealth(damage);
            // Knockback follows the hitting player's direction, lifted by 2 on Y and scaled by 4.
            // A direction of (0,0,1) gives (0,2,1)*4 = (0,8,4).
            Knockback.Apply((PlayerManager.instance.GetPlayerDirection(attackerName) + new Vector3(0, 2, 0)) * 4);
        });
    }
}
