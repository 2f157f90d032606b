/*
 * Static front end for block effects and item drops. Awake stores the single instance that the
 * static methods forward to, so those methods need Awake to have run first. Break and place both
 * play the block's interaction sound at the position mapped into Unity space, and a break also
 * spawns a ShrinkDropEffect. SpawnFloatingItem ignores null items.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	public static EffectManager instance;
	public GameObject shrinkDropEffect;

	void Awake(){
		instance = this;
	}

	//Individual
	void __PlayBreakEffect(Vector3 position, ushort id, bool local){
		Sound.PlayLocal(BlockSoundIndex.BlockInteractionSound(id), Torlelix.FloatingOrigin.Origin.OffsetToUnity(position));

		var shrinkEffect = Instantiate(shrinkDropEffect, Torlelix.FloatingOrigin.Origin.OffsetToUnity(position), Quaternion.identity).GetComponent<ShrinkDropEffect>();
		shrinkEffect.Play(id, local);
	}

	void __PlayPlaceEffect(Vector3 position, ushort id, bool local){
		Sound.PlayLocal(BlockSoundIndex.BlockInteractionSound(id), Torlelix.FloatingOrigin.Origin.OffsetToUnity(position));
	}

	//Global
	public static void PlayBreakEffect(Vector3 position, ushort id, bool local){
		instance.__PlayBreakEffect(position, id, local);
	}

	public static void PlayPlaceEffect(Vector3 position, ushort id, bool local){
		instance.__PlayPlaceEffect(position, id, local);
	}

	public static void SpawnFloatingItem(Vector3 position, ItemBase data, Vector3 velocity, float graceTime = 0f){
		if(data == null)
			return;

		// The buffer layout is velocity x, y, z, then grace time, then the item's serialized
		// bytes. It is sent with the offset position to create entity 1.
		var bb = new BufferSharp.BufferBuilder();

		bb.Append(velocity.x);
		bb.Append(velocity.y);
		bb.Append(velocity.z);
		bb.Append(graceTime);

		bb.Append(data.Serialize());

		DriftureManager.CreateEntity.Invoke(
			1,
			Torlelix.FloatingOrigin.Origin.UnityToOffset(position),
			bb.ToArray()
		);
	}
}
