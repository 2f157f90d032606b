/*
 * The local player's controls, on the player's body with its CharacterController. While no menu
 * is open (Cursor.visible) the mouse turns the body and pitches PlayerRef.head, W A S D walk and
 * Space jumps from the ground; gravity and Knockback.forceCache move the body at all times. The
 * buttons work on what the head looks at: a creature or another player the ray hits first, else
 * the first selectable block found by walking World.data cell by cell within reach.
 */
using BlitzBit;
using Torlelix.Core;
using Torlelix.Data.Blocks;
using Torlelix.FloatingOrigin;
using UnityEngine;

public class FirstPersonPlayerController : MonoBehaviour
{
    public bool touchMode;

    /// <summary>
    /// Speeds are in units per second, gravity in units per second squared, and reach in blocks.
    /// </summary>
    const float walkSpeed = 4.3f, jumpSpeed = 7.8f, gravity = 24f, lookSpeed = 2f, reach = 5f;

    CharacterController controller;
    float pitch;
    float fallSpeed;

    Vector3 digCell;
    float digTimer;
    float mineSoundTimer;
    bool leftCache;
    bool rightCache;

    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    public void SetFieldOfView(float fieldOfView)
    {
        Camera.main.fieldOfView = fieldOfView;
    }

    void Update()
    {
        bool left = Input.GetMouseButton(0), right = Input.GetMouseButton(1);
        // Each Down flag is true only on the first frame its button is held.
        bool leftDown = left && !leftCache, rightDown = right && !rightCache;
        leftCache = left;
        rightCache = right;

        Vector3 move = Vector3.zero;

        if (!Cursor.visible)
        {
            transform.Rotate(Vector3.up * (Input.GetAxis("Mouse X") * lookSpeed));
            // Moving the mouse up lowers pitch, which looks up; the clamp keeps the head between
            // straight up and straight down.
            pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * lookSpeed, -90, 90);
            PlayerRef.head.rotation = Quaternion.Euler(pitch, transform.eulerAngles.y, 0);

            // forward is (sin yaw, 0, cos yaw), so the right hand side is (forward.z, 0, -forward.x)
            float ahead = Axis(KeyCode.W, KeyCode.S), aside = Axis(KeyCode.D, KeyCode.A);
            Vector3 f = transform.forward;
            // At yaw 90 forward is (1,0,0); W with D gives (1,0,-1), which is clamped to length 1
            // and then scaled, so a diagonal walk is no faster than a straight one.
            move = Vector3.ClampMagnitude(new Vector3(f.x * ahead + f.z * aside, 0, f.z * ahead - f.x * aside), 1) * walkSpeed;

            if (controller.isGrounded && Input.GetKey(KeyCode.Space))
                fallSpeed = jumpSpeed;
        }

        // A small downward speed while grounded keeps the controller pressed to the ground, so
        // isGrounded stays true; a jump's positive speed skips this branch.
        fallSpeed = controller.isGrounded && fallSpeed < 0 ? -1f : fallSpeed - gravity * Time.deltaTime;
        // A hit on a ceiling cancels the upward speed.
        if ((controller.Move((move + Vector3.up * fallSpeed + Knockback.forceCache) * Time.deltaTime) & CollisionFlags.Above) != 0)
            fallSpeed = 0;
        // Knockback loses 4·dt of itself each frame, 8% at dt 0.02; the clamp makes a long frame
        // stop it instead of reversing it.
        Knockback.forceCache -= Knockback.forceCache * Mathf.Clamp(4f * Time.deltaTime, 0, 1);

        if (!left)
            digTimer = 0;

        if (!Cursor.visible && (left || right))
            UseTarget(left, leftDown, rightDown);
    }

    float Axis(KeyCode positive, KeyCode negative)
    {
        return (Input.GetKey(positive) ? 1 : 0) - (Input.GetKey(negative) ? 1 : 0);
    }

    void UseTarget(bool left, bool leftDown, bool rightDown)
    {
        string username = Config.Runtime.Values.Username;
        HotbarInventoryManager hotbar = HotbarInventoryManager.instance;
        ItemBase item = hotbar.GetSelected();
        // A default ItemData stands in when no thing is held, so thing is never null below.
        ItemData thing = item != null && item.IsThing ? ItemIndex.Get(item.Id) : new ItemData();

        if (rightDown && thing.InteractOverride(item))
            return;

        // A creature or player hit within reach takes the click before any block.
        if (Physics.Raycast(new Ray(PlayerRef.head.position, PlayerRef.head.forward), out RaycastHit hit, reach))
        {
            EntityBehaviour entity = hit.collider.GetComponent<EntityBehaviour>();
            NetworkedPlayer player = hit.collider.GetComponent<NetworkedPlayer>();

            if (entity != null)
            {
                if (leftDown)
                    DriftureManager.AttackEntity(entity.entityId, (int)hotbar.GetSelectedDamage(), username);
                else if (rightDown)
                    DriftureManager.InteractEntity(entity.entityId, username);
                // Holding left on a creature ends here, so nothing behind it is dug.
                return;
            }

            if (player != null)
            {
                if (leftDown)
                {
                    BlitPacket packet = new BlitPacket();
                    packet.Append(player.username);
                    packet.Append((int)hotbar.GetSelectedDamage());
                    // Packet 34 carries the hit player's username and the damage of the selected
                    // item.
                    Network.tcpClient.Send(34, packet.ToArray());
                }
                return;
            }
        }

        if (!FindTarget(out Vector3 target, out Vector3 place))
        {
            digTimer = 0;
            if (rightDown)
                thing.InteractOnMiss(item);
            return;
        }

        int x = (int)target.x, y = (int)target.y, z = (int)target.z;
        ushort id = World.data[x, y, z];

        if (rightDown)
        {
            int placingId = hotbar.GetPlacingId();

            // Interactable gets 0 when nothing placeable is selected.
            if (Argosy.Get(id).Interactable(x, y, z, placingId == -1 ? (ushort)0 : (ushort)placingId))
                return;
            // place equals target when the head is inside a selectable cell, so there is no free
            // cell before it to place into.
            if (place == target || thing.InteractOnHit(item, target, place))
                return;
            if (placingId == -1)
                return;
            // This is the offset from the placing cell to the body's centre; a solid block is
            // refused while its cell overlaps the controller's box, for example at radius 0.5 with
            // the body 0.8 away on x, since 0.8 < 1.0.
            Vector3 body = Origin.UnityToOffset(transform.position + controller.center) - place;
            if (Argosy.Get((ushort)placingId).Solid && Mathf.Abs(body.x) < 0.5f + controller.radius && Mathf.Abs(body.y) < 0.5f + controller.height / 2 && Mathf.Abs(body.z) < 0.5f + controller.radius)
                return;

            World.EditBlock((int)place.x, (int)place.y, (int)place.z, (ushort)placingId);
            EffectManager.PlayPlaceEffect(place, (ushort)placingId, true);
            hotbar.LowerSelected(1);
            return;
        }

        if (!left)
            return;

        // Aiming at another cell restarts the dig.
        if (target != digCell)
        {
            digCell = target;
            digTimer = 0;
        }

        digTimer += Time.deltaTime;
        mineSoundTimer -= Time.deltaTime;

        if (mineSoundTimer <= 0)
        {
            // While held, the mine sound repeats every 0.25 s.
            mineSoundTimer = 0.25f;
            ReverbAudioManager.Play3D(BlockSoundIndex.BlockMineSound(id), Origin.OffsetToUnity(target));
        }

        if (digTimer < DigValues.GetDigTime(item, id))
            return;

        digTimer = 0;
        EffectManager.PlayBreakEffect(target, id, DigValues.ToolCanCollect(item, id));
        World.EditBlock(x, y, z, 0);
        // Each broken block costs the held item one point of damage.
        hotbar.DamageItem(1);
    }

    /// <summary>
    /// Walks the cells the head's ray crosses, in order, up to reach; blocks are centred on whole
    /// coordinates. target is the first selectable block, place the cell just before it.
    /// </summary>
    bool FindTarget(out Vector3 target, out Vector3 place)
    {
        // The 0.5 shift puts cell borders on whole numbers: block 3 spans 2.5 to 3.5, which
        // becomes 3 to 4 and floors to 3.
        Vector3 o = Origin.UnityToOffset(PlayerRef.head.position), d = PlayerRef.head.forward;
        float[] pos = { o.x + 0.5f, o.y + 0.5f, o.z + 0.5f }, dir = { d.x, d.y, d.z }, next = new float[3], delta = new float[3];
        int[] cell = new int[3], step = new int[3];

        for (int i = 0; i < 3; i++)
        {
            cell[i] = (int)System.Math.Floor(pos[i]);
            step[i] = dir[i] < 0 ? -1 : 1;
            // This is the ray length needed to cross one cell on this axis; a zero direction gives
            // Infinity, so that axis is never stepped.
            delta[i] = System.Math.Abs(1 / dir[i]);
            // This is the ray length to the first border on this axis.
            next[i] = (dir[i] < 0 ? pos[i] - cell[i] : cell[i] + 1 - pos[i]) * delta[i];
        }

        target = place = new Vector3(cell[0], cell[1], cell[2]);

        // t is the distance along the head's unit forward, so the walk stops once the next border
        // lies past reach.
        for (float t = 0; t <= reach; )
        {
            target = new Vector3(cell[0], cell[1], cell[2]);
            if (Argosy.Get(World.data[cell[0], cell[1], cell[2]]).Selectable)
                return true;

            place = target;
            // The axis whose border comes first is stepped; ties go to the later axis.
            int axis = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
            t = next[axis];
            next[axis] += delta[axis];
            cell[axis] += step[axis];
        }

        return false;
    }
}
