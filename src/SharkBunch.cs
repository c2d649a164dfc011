/*
 * Spawns sharks as children, each with a random radius and speed, and moves them every frame until
 * the player enters the trigger. That entry freezes them, slows the submarine through
 * SlowDownOnCollision and broadcasts a fleeing event carrying the player's forward direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class SharkBunch : MonoBehaviour 
{
	public GameObject sharkPrefab;

	[Range(1,5)]
	public int numSharks = 3;
	
	[MinMaxSlider(1,50)]
	public Vector2 rangeRadius = new Vector2(3,5);
	
	[MinMaxSlider(0,1)]
	public Vector2 rangeSpeed = new Vector2(0.05f, 0.2f);
	
	private List<DeepSeaShark> m_sharks = new List<DeepSeaShark>();
	
	private float m_time;
	private bool m_inRange = false;
	private float m_speedScale = 5;
	private SlowDownOnCollision m_slowDown;
	
	void Awake() 
	{
		m_slowDown = GetComponent<SlowDownOnCollision>();
		
		float currentRotation = 0;
		for (int i=0; i<numSharks; ++i)
		{
			GameObject shark = Instantiate(sharkPrefab) as GameObject;
			shark.transform.parent = transform;
			shark.transform.localPosition = Vector3.zero;
			shark.transform.localRotation = Quaternion.identity;
			
			// Set the shark properties
			shark.GetComponent<DeepSeaShark>().Init(Random.Range(rangeRadius.x, rangeRadius.y),
							Random.Range(rangeSpeed.x, rangeSpeed.y), currentRotation );
							
			// Each shark starts 25 degrees further on, so three sharks start at 0, 25 and 50.
			currentRotation += 25.0f;
							
			m_sharks.Add(shark.GetComponent<DeepSeaShark>());
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if (!m_inRange)
		{
			// Indexes m_sharks by numSharks, the same count Awake used to fill the list.
			for (int i=0; i<numSharks; ++i)
			{
				m_sharks[i].Move();
			}
		}
	}
	
	// Collision with the submarine
	// Make the submarine slower
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			m_inRange = true;
			m_slowDown.SlowDown();
			Messenger<Vector3>.Broadcast(TreasureHunterEvents.SHARKS_FLEEING, other.transform.forward);
		}
	}
}
