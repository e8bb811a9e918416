/*
 * Keeps this component's GameObject alive across scene loads once Start runs.
 */
using UnityEngine;


public class Manager : MonoBehaviour {
	
	void Start () {

		DontDestroyOnLoad(this);

	}

}
