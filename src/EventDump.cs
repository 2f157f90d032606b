using BlitzBit;
using UnityEngine;

public static class EventDump
{
    public static void Setup()
    {
        Network.tcpClient.AddPacket(25, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);

            int driftureId = packet.GetInt32();
            int chunkPosX = packet.GetInt32();
            int chunkPosZ = packet.GetInt32();
            byte[] data = packet.GetByteArray();

            InventoryMenuController.instance.OpenMenu(InventoryType.Chest);
            ChestInventoryManager.instance.Load(driftureId, chunkPosX, chunkPosZ, data);
        });

        Network.tcpClient.AddPacket(28, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);
            ChatManager.Append(packet.GetString());
        });

        Network.tcpClient.AddPacket(29, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);

            int rootId = packet.GetInt32();
            int chunkPosX = packet.GetInt32();
            int chunkPosZ = packet.GetInt32();
            byte[] data = packet.GetByteArray();

            InventoryMenuController.instance.OpenMenu(InventoryType.Furnace);
            FurnaceManager.instance.LoadData(rootId, chunkPosX, chunkPosZ, data);
        });

        Network.tcpClient.AddPacket(35, (bytes) =>
        {
            BlitPacket packet = new BlitPacket(bytes);
            string rootName = packet.GetString();
            string victimName = packet.GetString();
            int damage = packet.GetInt32();

            if ((PlayerRef.transform.position - PlayerManager.instance.GetPlayerPosition(rootName)).magnitude > 16)
                return;

            Subsistion.DecreaseHealth(damage);
            Knockback.Apply((PlayerManager.instance.GetPlayerDirection(rootName) + new Vector3(0, 2, 0)) * 4);
        });
    }
}
