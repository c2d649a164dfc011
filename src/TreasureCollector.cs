/*
 * On player contact, updates the radar and ends the minigame as a win if this is the treasure,
 * otherwise broadcasts an air pickup, then destroys itself.
 */
using UnityEngine;

public class TreasureCollector : MonoBehaviour
{
	public bool isTreasure;
	// Use this for initialization
	void Start() 
	{
	
	}
	
	// Destroy if the course, a treasure, is collected
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			FindObjectOfType<RadarUI>().UpdateTreasures(transform);
			
			if (isTreasure)
			{
				Debug.Log("you found the Treasure!!!");
				FindObjectOfType<MinigameController>().EndGame(true);
			}
			else
			{
				Messenger.Broadcast(TreasureHunterEvents.EVENT_AIR_COLLECTED, MessengerMode.DONT_REQUIRE_LISTENER);
				Debug.Log("Not a Treasure, search more...");
			}
				
			Destroy(gameObject);
		}
	}
}
