/*
 * Holds an inspector-editable isCity flag, but Start does not read it.
 */
using UnityEngine;

public class SplashScreenUpdater : MonoBehaviour {
	public bool isCity;

	void Start(){
	}
}
