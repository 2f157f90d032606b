/*
 * A block fragment spawned on break. Play shows the block as an item and pushes it with a
 * noise-derived force, and Update shrinks it toward targetSize. Once it is small enough and has
 * touched something, it is destroyed; when local is true, it first drops the block's collect
 * result as a floating item carrying its current velocity.
 */
using UnityEngine;

public class ShrinkDropEffect : MonoBehaviour {
	public float shrinkRate;
	public float targetSize;

	public float popForce;

	ushort blockId;
	bool local;

	bool collided = false;

	[Space]
	public ItemDisplay itemDisplay;

	public void Play(ushort blockId, bool local){
		// A block with no collect result skips the effect entirely.
		if(Torlelix.Data.Blocks.Argosy.Get(blockId).CollectResult() == null){
			Destroy(gameObject);
			return;
		}

		this.blockId = blockId;
		this.local = local;

		itemDisplay.Render(new BlockItem(blockId, 1));

		// Seeding with Epoch.Day makes the push a function of position for a given seed.
		var noise = new OpenSimplex.OpenSimplexNoise(Epoch.Day);

		GetComponent<Rigidbody>().AddForce(
			((float)noise.Evaluate(transform.position.x, transform.position.y, transform.position.z) - 0.5f) * popForce,
			((float)noise.Evaluate(transform.position.y, transform.position.z, transform.position.x) - 0.5f) * popForce,
			((float)noise.Evaluate(transform.position.z, transform.position.x, transform.position.y) - 0.5f) * popForce
		);
	}

	void Update () {
		//Shrink
		if(transform.localScale.x > targetSize){
			transform.localScale -= Vector3.one * shrinkRate * Time.deltaTime;
		} else

		//Delete
		if(collided){
			if(local){
				var ret = Torlelix.Data.Blocks.Argosy.Get(blockId).CollectResult();
				if(ret != null){
					EffectManager.SpawnFloatingItem(
						transform.position,
						ret,
						GetComponent<Rigidbody>().velocity,
						0f
					);
				}
			}

			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision){
		collided = true;
	}
}
