using UnityEngine;

public class SurroundClouds : MonoBehaviour 
{
	GameObject theGod;
	// Use this for initialization
	void Start() 
	{
		theGod = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Follows the player across the ground but keeps its own height.
		transform.position = new Vector3(theGod.transform.position.x ,transform.position.y ,theGod.transform.position.z);
	}
	
}
