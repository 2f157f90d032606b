/*
 * Saves and restores the player's state. The fields are position relative to the floating origin,
 * yaw, inventory bytes and health, in that order. SetPlayerData must read them in the same order
 * that GetPlayerData writes them, and an empty array starts a new player at height 70. Update
 * sends the current data to the server as packet 33 every 320 seconds, the first time 320 seconds
 * after start.
 */
using BufferSharp;
using Torlelix.FloatingOrigin;
using SubsistionInternal;
using UnityEngine;

public class PlayerDataManager : MonoBehaviour
{
    public static PlayerDataManager instance;
    private float timer = 320f;

    private void Awake()
    {
        instance = this;
    }

    public byte[] GetPlayerData()
    {
        BufferBuilder b = new BufferBuilder();
        // Subtracting the origin offsets stores world coordinates, which do not change when the
        // floating origin shifts.
        b.Append(PlayerRef.transform.position.x - Origin.worldX);
        b.Append(PlayerRef.transform.position.y - Origin.worldY);
        b.Append(PlayerRef.transform.position.z - Origin.worldZ);
        b.Append(PlayerRef.transform.eulerAngles.y);
        b.Append(StandardInventoryManager.instance.GetData());
        b.Append(SubsistionHealthManager.health);
        return b.ToArray();
    }

    public void SetPlayerData(byte[] data)
    {
        if(data.Length == 0)
        {
            CreateNewPlayerDataInstance();
            return;
        }

        BufferBuilder b = new BufferBuilder(data);
        float x = b.GetSingle();
        float y = b.GetSingle();
        float z = b.GetSingle();
        float rot = b.GetSingle();

        // The origin is reset before placing the player, so the saved world coordinates can be
        // applied as they are.
        Origin.ReturnToOrigin();
        PlayerRef.transform.position = new Vector3(x, y, z);
        PlayerRef.transform.eulerAngles = new Vector3(0f, rot, 0f);
        // Reading order matters: the inventory byte array must be read before GetInt32 reads the
        // health.
        StandardInventoryManager.instance.SetData(b.GetByteArray());
        Subsistion.SetMaxHealth(20);
        Subsistion.SetHealth(b.GetInt32());
    }

    private void CreateNewPlayerDataInstance()
    {
        Origin.ReturnToOrigin();
        PlayerRef.transform.position = new Vector3(0, 70, 0);
        PlayerRef.transform.eulerAngles = new Vector3(0, 0, 0);
        Subsistion.SetMaxHealth(20);
        Subsistion.RestoreHealth();
    }    

    public void MakeSaveCall()
    {
        Network.tcpClient.Send(33, GetPlayerData());
    }

    void Update()
    {
        timer -= Time.deltaTime;

        // The timer resets when it expires, so saves come roughly every 320 seconds whatever the
        // frame rate.
        if (timer < 0f)
            timer = 320f;
        else
            return; // only save every 320 seconds

        MakeSaveCall();
    }
}
