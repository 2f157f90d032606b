/*
 * Advances the day clock locally and requests server time every 30 seconds; Setup registers the
 * packet 23 handler that overwrites Epoch.Day and Epoch.DayCount with the reply.
 */
using BlitzBit;
using UnityEngine;

public class DayClock : MonoBehaviour
{
    public static DayClock instance;

    public WelkienHeadTest welkienHT;

    void Awake()
    {
        instance = this;
    }

    public void Setup()
    {
        Network.tcpClient.AddPacket(23, (data) =>
        {
            BlitPacket packet = new BlitPacket(data);
            Epoch.Day = packet.GetSingle();
            Epoch.DayCount = packet.GetInt32();
        });
    }

    void Start()
    {
        // Tick adds 0.05 every 0.05 s, one unit per second, so a 1440-unit day takes 24 minutes.
        InvokeRepeating("Tick", 1f, 0.05f);
    }
    
    /// <summary>
    /// Starts at 1, so the first request goes out about a second after load.
    /// </summary>
    private float syncTimer = 1f;
    void Update()
    {
        if (syncTimer < 0f)
        {
            syncTimer = 30f;
            Network.tcpClient.Send(22, new byte[] { 1 });
        }
        else
        {
            syncTimer -= Time.deltaTime;
        }
    }

    void Tick()
    {
        Epoch.Day += 0.05f;
        if (Epoch.Day >= 1440f)
        {
            Epoch.Day = 0f;
        }
        welkienHT.time = Epoch.Day /1440 * 24;
    }
}
