/*
 * Keeps a scene object for each other connected player and moves it from network packets.
 * PlayerManager.Setup registers handlers for join, leave and position packets, with positions
 * arriving over either TCP or UDP. A join creates the player prefab under its username, ignoring
 * the local user and duplicates. Each NetworkedPlayer detaches its rendered head so it can follow
 * the look direction, while the body faces its movement and is eased back toward the head's yaw.
 * Helpers find the nearest player or a named player's position and facing.
 */
using System.Collections.Generic;
using UnityEngine;
using BlitzBit;
using Torlelix.Core;
using Torlelix.FloatingOrigin;
using SubsistionInternal;

public class NetworkedPlayer : MonoBehaviour
{
    /// <summary>
    /// The head is taken out of the render hierarchy by ConfigureHead and destroyed on its own; it
    /// stays null until a render provides one.
    /// </summary>
    private Transform head;
    private Transform body;

    public Vector3 offset;
    public Vector3 headOffset;

    public EigenschaftkeitRenderController renderController;

    public string username
    {
        // The name tag's TextMesh holds the displayed name, which is blanked while the UI is
        // hidden.
        get => nameTag.GetComponent<TextMesh>().text;
        set => nameTag.GetComponent<TextMesh>().text = value;
    }

    /// <summary>
    /// Runs from Update whenever the render controller reports a new render or there is no head. It
    /// destroys the old detached head, finds a child named "head" under the render's first child,
    /// and unparents it so it can be placed independently.
    /// </summary>
    private void ConfigureHead()
    {
        Debug.Log(username + " reconfigured");
        body = transform;
        body.name = username;

        if (head != null)
            Destroy(head.gameObject);

        head = renderController.transform.GetChild(0).Find("head");
        // With no head in the current render, head stays null and Update tries again every frame.
        if (head == null)
            return;

        head.parent = null;
        head.name = username + "'s head";
        head.gameObject.AddComponent<SyncToOrigin>();
    }

    public void SetUsername(string newUsername)
    {
        username = newUsername;
        // The cache keeps the real name so it can be put back after hiding the UI blanks the tag.
        usernameCache = newUsername;
    }

    private Transform targetCamera;
    public Vector3 oldPosCache;

    /// <summary>
    /// Without a head, only the position is set. Otherwise the body moves to the new position plus
    /// offset, and the head follows at headOffset above it.
    /// </summary>
    public void SetPosition(Vector3 newPosition)
    {
        if (head == null)
        {
            transform.position = newPosition + offset;
            return;
        }

        // An unchanged position returns early, which also keeps LookAt from aiming at the body's
        // own point.
        if (body.position == newPosition + offset)
            return;

        oldPosCache = body.position;

        body.position = newPosition + offset;
        head.position = body.position + headOffset;

        // Looking at the old position and then turning 180 degrees points the body along its
        // direction of travel.
        transform.LookAt(oldPosCache);
        transform.Rotate(Vector3.up * 180);

        // Keeps only the yaw, so the body stays upright.
        body.eulerAngles = new Vector3(0, body.eulerAngles.y, 0);

        Quaternion headR = Quaternion.Euler(0, head.eulerAngles.y, 0);
        int limiter = 64;
        // At most 64 steps, each lerping the body 10% toward the head, until their yaw gap is 48
        // degrees or less; a 90-degree gap needs about six steps.
        while (Quaternion.Angle(body.rotation, headR) > 48)
        {
            limiter--;
            if (limiter <= 0)
                break;

            body.rotation = Quaternion.Lerp(body.rotation, head.rotation, 0.1f);
        }

        body.eulerAngles = new Vector3(0, body.eulerAngles.y, 0);
    }

    public void SetRotation(float x, float y)
    {
        if (head == null)
            return;

        // x is pitch and y is yaw, both from the packet; roll is always zero.
        head.rotation = Quaternion.Euler(new Vector3(x, y, 0f));
    }

    public Vector3 offset_syncPos;
    public Vector3 offset_syncAngle;
    public Transform offsetSync;

    /// <summary>
    /// The last render count seen; a change triggers ConfigureHead.
    /// </summary>
    private int renderCountCache = 0;

    public Transform nameTag;
    private string usernameCache;

    private void Start()
    {
        targetCamera = Camera.main.gameObject.transform;
    }

    /// <summary>
    /// The last HideUI value seen, so the name tag text changes only when the setting toggles.
    /// </summary>
    private bool hideCache = false;

    private void Update()
    {
        if (renderController.renderCount != renderCountCache || head == null)
        {
            renderCountCache = renderController.renderCount;
            ConfigureHead();
        }

        // Facing the camera and then turning 180 degrees lets the TextMesh read the right way from
        // the camera.
        nameTag.LookAt(targetCamera);
        nameTag.Rotate(Vector3.up * 180);

        if (hideCache != Config.Runtime.Values.HideUI)
        {
            hideCache = Config.Runtime.Values.HideUI;
            username = Config.Runtime.Values.HideUI ? "" : usernameCache;
        }

        if (head == null)
            return;

        Quaternion headR = Quaternion.Euler(0, head.eulerAngles.y, 0);
        // Each frame, if the body's yaw trails the head's by more than 32 degrees, the body eases
        // toward it at a rate scaled by frame time, then keeps only its yaw.
        if (Quaternion.Angle(body.rotation, headR) > 32)
        {
            body.rotation = Quaternion.Lerp(body.rotation, head.rotation, 6.4f * Time.deltaTime);
            body.eulerAngles = new Vector3(0, body.eulerAngles.y, 0);
        }
    }

    private void OnDestroy()
    {
        // The head is a separate root object, so it is destroyed here; any exception, such as from
        // a null head, is swallowed.
        try
        {
            Destroy(head.gameObject);
        }
        catch
        {
        }
    }
}

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance;
    public GameObject playerPrefab;
    /// <summary>
    /// Remote players keyed by username; the local user is never added.
    /// </summary>
    Dictionary<string, NetworkedPlayer> playerCache = new Dictionary<string, NetworkedPlayer>();

    private void Awake()
    {
        instance = this;

    }

    public void Setup()
    {
        Config.Runtime.Values.Username = (string)Settings.Get("Username", Config.Prefix.DefaultUsername);
        Network.tcpClient.AddPacket(1, OnPlayerJoin);
        Network.tcpClient.AddPacket(2, OnPlayerLeave);
        Network.tcpClient.AddPacket(0, OnPlayerPosUpdate);
        // The same handler serves packet id 0 on both the TCP and the UDP client.
        Network.udpClient.AddPacket(0, OnPlayerPosUpdate);
    }

    void OnPlayerJoin(byte[] data)
    {
        BlitPacket p = new BlitPacket(data);
        string uname = p.GetString();
        string eigen = p.GetString();

        // Packets about the local user are ignored.
        if (uname == Config.Runtime.Values.Username) 
            return;

        if (playerCache.ContainsKey(uname))
            return;

        // Spawned at y -128 until its first position update arrives.
        playerCache.Add(uname, Instantiate(playerPrefab, new Vector3(0, -128, 0), Quaternion.identity).GetComponent<NetworkedPlayer>());
        playerCache[uname].SetUsername(uname);
        EigenschaftkeitClient.EigenschaftkeitManager.HandleRender(eigen, playerCache[uname].renderController);

        // Forces the local PlayerPosSync to resend its position after someone joins.
        FindObjectOfType<PlayerPosSync>().ForcePosSync();
    }

    void OnPlayerLeave(byte[] data)
    {
        BlitPacket p = new BlitPacket(data);
        string uname = p.GetString();

        if (uname == Config.Runtime.Values.Username)
            return;

        if (!playerCache.ContainsKey(uname))
            return;

        Destroy(playerCache[uname].gameObject);
        playerCache.Remove(uname);
    }

    void OnPlayerPosUpdate(byte[] data)
    {
        BlitPacket p = new BlitPacket(data);
        string uname = p.GetString();
        
        if(uname == Config.Runtime.Values.Username)
            return;

        if (!playerCache.ContainsKey(uname))
            return;

        // Reads x, y, z and then pitch and yaw; the position goes through Origin.OffsetToUnity
        // before it is applied.
        playerCache[uname].SetPosition(Origin.OffsetToUnity(new Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle())));
        playerCache[uname].SetRotation(p.GetSingle(), p.GetSingle());
    }

    /// <summary>
    /// Returns the nearest remote player's transform, or null when none are cached.
    /// </summary>
    public Transform GetClosestPlayer(Vector3 position)
    {
        Transform closest = null;
        float closestDistance = Mathf.Infinity;

        foreach(var player in playerCache.Values)
        {
            float dist = (player.gameObject.transform.position - position).magnitude;
            if(dist < closestDistance)
            {
                closestDistance = dist;
                closest = player.gameObject.transform;
            }
        }

        return closest;
    }

    /// <summary>
    /// The bool argument only selects this overload, which also considers the local player; the
    /// local player is chosen only when strictly closer.
    /// </summary>
    public Transform GetClosestPlayer(Vector3 position, bool t)
    {
        Transform closest = null;
        float closestDistance = Mathf.Infinity;

        foreach (var player in playerCache.Values)
        {
            float dist = (player.gameObject.transform.position - position).magnitude;
            if (dist < closestDistance)
            {
                closestDistance = dist;
                closest = player.gameObject.transform;
            }
        }

        if ((PlayerRef.transform.position - position).magnitude < closestDistance)
            closest = PlayerRef.transform;

        return closest;
    }

    /// <summary>
    /// An unknown name gives Vector3.zero.
    /// </summary>
    public Vector3 GetPlayerDirection(string username)
    {
        if (username == Config.Runtime.Values.Username)
            return PlayerRef.transform.forward;

        if (!playerCache.ContainsKey(username))
            return Vector3.zero;

        return playerCache[username].gameObject.transform.forward;
    }

    /// <summary>
    /// An unknown name gives Vector3.zero.
    /// </summary>
    public Vector3 GetPlayerPosition(string username)
    {
        if (username == Config.Runtime.Values.Username)
            return PlayerRef.transform.position;

        if (!playerCache.ContainsKey(username))
            return Vector3.zero;

        return playerCache[username].gameObject.transform.position;
    }
}
