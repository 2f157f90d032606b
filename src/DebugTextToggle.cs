/*
 * F3 cycles mode 1, 2, 0 and back to 1. Mode 0 hides both displays, 1 shows only the partial one
 * and 2 only the full one.
 */
using UnityEngine;

public class DebugTextToggle : MonoBehaviour {
	int mode = 1;

	public GameObject fullDisplay;
	public GameObject partialDisplay;

	void Update () {
		if(Input.GetKeyUp(KeyCode.F3)){
			mode++;

			if(mode > 2)
				mode = 0;

			fullDisplay.SetActive(false);
			partialDisplay.SetActive(false);

			switch(mode){
				case 1: partialDisplay.SetActive(true);	break;
				case 2: fullDisplay.SetActive(true);	break;
			}
		}
	}
}
