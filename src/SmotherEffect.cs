/*
 * Polls by frame count. It reads the world block at the player's head cell, corrected by the
 * floating origin, and shows the smother overlay when that block is solid and the drown overlay
 * when its id is 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmotherEffect : MonoBehaviour {
	public GameObject smotherEffect;
	public GameObject drownEffect;
	
	int timer;
	
	void Update () {
		// This counts frames, not time. The first check runs on the 18th Update and then every 17
		// frames.
		if(timer > 16){
			timer = 0;

			var data = Torlelix.Core.World.data;
			var headBlock = data[
				Mathf.RoundToInt(PlayerRef.transform.position.x)-Torlelix.FloatingOrigin.Origin.worldX,
				Mathf.RoundToInt(PlayerRef.transform.position.y+0.5f)-Torlelix.FloatingOrigin.Origin.worldY,
				Mathf.RoundToInt(PlayerRef.transform.position.z)-Torlelix.FloatingOrigin.Origin.worldZ
			];

			if(!Torlelix.Data.Blocks.Argosy.Get(headBlock).Solid){
				smotherEffect.SetActive(false);
			} else {
				if(!smotherEffect.activeSelf)
					smotherEffect.SetActive(true);
			}

			if(headBlock == BlockId.Water){
				if(!drownEffect.activeSelf)
					drownEffect.SetActive(true);
			} else {
				drownEffect.SetActive(false);
			}
		}

		timer++;
	}
}
