using UnityEngine;
using System.Collections.Generic;

public class TreasureSpawnPoints : MonoBehaviour 
{
	public GameObject treasurePrefab;
	public int numTreasures = 5;
	
	private List<TreasureSpawnPoint> m_spawnPoints = new List<TreasureSpawnPoint>();
	private Transform[] m_treasures;
	private TreasureSpawnPoint[] spawnPoints;
	
	void Awake() 
	{
		spawnPoints = (TreasureSpawnPoint[]) FindObjectsOfType(typeof(TreasureSpawnPoint));
		m_spawnPoints.AddRange(spawnPoints);
		
		// Full treasure spawning
		if (numTreasures >= m_spawnPoints.Count) // m_spawnPoints should have 1 more than treasures
		{
			numTreasures = m_spawnPoints.Count - 1;
		}

		Dispatch();
	}
	
	private void Dispatch () 
	{
		m_treasures = new Transform[numTreasures];
		// Only the first item placed is the real treasure, and shuffling makes its spot random.
		bool isTreasure = true;
		
		for(int i=0; i < numTreasures; ++i)
		{
			// Shuffle, take index 0, then remove it, so no point is used twice.
			m_spawnPoints.Shuffle();
			
			// parent it to this solution, to make sure it stays in the right set (bySet stuff)
			GameObject treasure = Instantiate(treasurePrefab) as GameObject;
			treasure.transform.parent = transform;
			treasure.transform.localPosition = m_spawnPoints[0].transform.localPosition;
			treasure.transform.localRotation = m_spawnPoints[0].transform.localRotation;
			treasure.GetComponent<TreasureCollector>().isTreasure = isTreasure;

			isTreasure = false;
			m_treasures[i] = treasure.transform;
			m_spawnPoints.RemoveAt(0);
		}
		
		// Every spawn point in the scene is destroyed, used or not.
		for(int i=0; i < spawnPoints.Length; ++i)
		{
			GameObject.Destroy( spawnPoints[i].gameObject );
		}

		m_spawnPoints = null; 
	}
	
	void Start() 
	{
		// After everything has been instantiated, send the data to the HUD
		RadarUI ui = FindObjectOfType<RadarUI>();
		
		// Start runs after every Awake, so m_treasures is already filled.
		if( ui ) ui.InitTreasures(m_treasures);
	}
	
}
