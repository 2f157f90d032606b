/*
 * BlockSoundIndex maps a block id's sound type to a clip name with a random numeric suffix.
 * CreatureVoiceController plays random clips at a random pitch through its own 3D audio source.
 */
using UnityEngine;
using BlitzBit;
using Torlelix.Data.Blocks;

public static class BlockSoundIndex {

	public static string BlockInteractionSound(ushort id){
		switch(Argosy.Get(id).Sound){
			case SoundType.Stone:
				// Unity's integer Random.Range excludes the upper bound, so this yields stone1 to
				// stone4.
				return "stone"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Grass:
				return "grass"+(UnityEngine.Random.Range(1, 9));
			case SoundType.Gravel:
				return "gravel"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Wood:
				return "wood"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Slime:
				return "slime_small"+(UnityEngine.Random.Range(1, 6));
			case SoundType.Snow:
				return "snow"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Sand:
				return "sand"+(UnityEngine.Random.Range(1, 5));
			case SoundType.None:
				// Blocks with no sound give an empty name.
				return "";
			case SoundType.Water:
				// Even odds of splash1 to splash2 or swim1 to swim4.
				if(UnityEngine.Random.Range(0, 2) == 0)
					return "splash"+(UnityEngine.Random.Range(1, 3));
				else return "swim"+(UnityEngine.Random.Range(1, 5));
		}
		// Any sound type not matched above falls back to this name.
		return "creeperfuse";
	}
	public static string BlockStepSound(ushort id){
		switch(Argosy.Get(id).Sound){
			case SoundType.Stone:
				return "step_stone"+(UnityEngine.Random.Range(1, 7));
			case SoundType.Grass:
				return "step_grass"+(UnityEngine.Random.Range(1, 7));
			case SoundType.Gravel:
				return "step_gravel"+(UnityEngine.Random.Range(1, 6));
			case SoundType.Wood:
				return "step_wood"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Slime:
				return "slime_small"+(UnityEngine.Random.Range(1, 6));
			case SoundType.Snow:
				return "step_snow"+(UnityEngine.Random.Range(1, 5));
			case SoundType.Sand:
				return "step_sand"+(UnityEngine.Random.Range(1, 6));
			case SoundType.None:
				return "";
			case SoundType.Water:
				return "swim"+(UnityEngine.Random.Range(1, 5));
		}
		return "creeperfuse";
	}
	public static string BlockMineSound(ushort id){
		switch(Argosy.Get(id).Sound){
			case SoundType.Stone:
				return "mine_stone"+(UnityEngine.Random.Range(1, 7));
			case SoundType.Grass:
				return "mine_grass"+(UnityEngine.Random.Range(1, 7));
		}
		// Only stone and grass have dedicated mining clips; every other type reuses its step
		// sound.
		return BlockStepSound(id);
	}
}

public class CreatureVoiceController : MonoBehaviour {

	public AudioClip[] idleSounds;
	public AudioClip[] hurtSounds;

  public AudioClip[] interactSounds;
	
	AudioSource audioSource;
	
	void Start(){
		// The source is created here, so the Play methods depend on Start having run first.
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.spatialBlend = 1;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
		audioSource.minDistance = 4;
		// Linear rolloff keeps full volume within 4 units and fades to silence at 24.
		audioSource.maxDistance = 24;
	}
	
	void PlayClip(AudioClip clip){
		audioSource.clip = clip;
		// Random pitch between 0.68 and 1.32 keeps repeated clips from sounding identical.
		audioSource.pitch = UnityEngine.Random.Range(0.68f, 1.32f);
		audioSource.Play();
	}
	
	public void PlayIdleSound(){
		// With an empty array, Random.Range(0, 0) returns 0 and indexing throws.
		PlayClip(idleSounds[UnityEngine.Random.Range(0, idleSounds.Length)]);
	}
	public void PlayHurtSound(){
		PlayClip(hurtSounds[UnityEngine.Random.Range(0, hurtSounds.Length)]);
	}
	public void PlayInteractSound(){
		PlayClip(interactSounds[UnityEngine.Random.Range(0, interactSounds.Length)]);
	}
}
