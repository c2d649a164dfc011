/*
 * Draws a radar of treasure markers around the player. InitTreasures creates one sprite marker per
 * treasure. Each frame, Update then places every marker at its treasure's horizontal offset from
 * the player, scaled to the radar's UI radius; treasures beyond radius are pinned to the edge and
 * greyed. UpdateTreasures removes a treasure and its marker together. A ping repeats faster as the
 * nearest treasure gets closer. Awake must precede InitTreasures, since it supplies the atlas and
 * marker list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarUI : MonoBehaviour 
{
	public Transform radarArrow;	//the arrow on top to indicate direction
	
	[Range(1, 5000)]
	public float radius = 100;	//is the radius of the radar
	
	[Range(10, 1000)]
	public float soundDistance = 20;	//distance where the sound is fade out
	
	private Transform m_target, 
		m_shipWreck, 
		m_pearlBank; 
	private List<Transform> m_treasures,
		m_uiTreasures;
	
	private float m_uiRadius;
	private float m_ratio;
	private float m_soundDelay = 2.0f;
	private AudioSource m_audio;
	private float m_soundTime;
	private UIAtlas m_atlas;
	
	private bool m_treasuresDone;
	
	void Awake()
	{
		m_atlas = radarArrow.GetComponent<UISprite>().atlas;
		// Half the background sprite's width is the radar's radius in UI units; a 200-wide sprite
		// gives 100.
		m_uiRadius = transform.Find("bg").GetComponent<UISprite>().width / 2.0f;
		m_ratio = radius / m_uiRadius;
		m_uiTreasures = new List<Transform>();
		m_audio = GetComponent<AudioSource>();
		
		m_target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	public void UpdateTreasures(Transform treasure)
	{
		// Markers are created in treasure order, so one index addresses both parallel lists.
		int indx = m_treasures.IndexOf(treasure);
		
		if(indx >= 0)
		{
			m_treasures.RemoveAt(indx);
			Destroy(m_uiTreasures[indx].gameObject);
			m_uiTreasures.RemoveAt(indx);
		}
	}
	
	//Initialize treasures that needs markers
	public void InitTreasures(Transform[] treasures)
	{
		m_treasures = new List<Transform>(treasures);
		
		for(int i = 0; i < m_treasures.Count; i++)
		{
			GameObject markerGo 	= new GameObject("marker_"+i);
			markerGo.AddComponent<UISprite>();
			markerGo.GetComponent<UISprite>().atlas 		= m_atlas;
			markerGo.GetComponent<UISprite>().spriteName 	= "radar_point";
			markerGo.GetComponent<UISprite>().depth 		= 10;
			
			markerGo.transform.parent 		= this.transform;
			markerGo.transform.localPosition = Vector3.zero;
			markerGo.GetComponent<UISprite>().MakePixelPerfect();
			
			m_uiTreasures.Add(markerGo.transform);
		}
		
		m_treasuresDone = true;
	}
	
	void Update()
	{
		if(m_treasuresDone)
		{
			//Rotate the arrow/pointer towards its direction
			radarArrow.Rotate(Vector3.forward, -1.0f);
			
			// World-to-UI scale: with radius 100 and a UI radius of 50, a treasure 40 m ahead
			// lands 20 units from centre.
			m_ratio = m_uiRadius / radius;
			
			float distance = float.MaxValue;	//the shortest distance to a treasure, used for playing the sound
			
			//treasures
			Vector3 pos = Vector3.zero;
			
			for(int i = 0; i < m_treasures.Count; i++)
			{
				pos = m_treasures[i].position;
				// Flattens to the player's height so only horizontal distance counts.
				pos.y = m_target.position.y;
				
				float treasureDistance = Vector3.Distance(pos, m_target.position);

				Vector3 localPos;
				
				//Within the Radar, scale down the position based on the ratio
				if(treasureDistance <= radius)
				{
					localPos = m_target.InverseTransformPoint(pos) * m_ratio;
					m_uiTreasures[i].GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					// Lerping by radius/distance lands exactly radius units toward the treasure;
					// 300 m away with radius 100 lerps by one third.
					Vector3 boundryTreasurePos = Vector3.Lerp(m_target.position, pos, radius / treasureDistance);
					localPos = m_target.InverseTransformPoint(boundryTreasurePos) * m_ratio;
					m_uiTreasures[i].GetComponent<UISprite>().color = Color.gray;
				}
				
				// The player-relative x and z become the marker's x and y, so the radar turns with
				// the player's heading.
				m_uiTreasures[i].localPosition = new Vector3(localPos.x, localPos.z, 0.0f);
				distance = Mathf.Min(treasureDistance, distance);
			}
			
			// Ping interval: 40 m with soundDistance 20 gives 2 s, the cap; 1 m gives the 0.05 s
			// floor. With no treasures, distance stays at MaxValue and the interval stays at 2 s.
			m_soundDelay = Mathf.Clamp(distance / soundDistance, 0.05f, 2.0f);
			
			//Play sound
			m_soundTime += Time.deltaTime;
			if( m_soundTime >= m_soundDelay)
			{
				m_audio.PlayOneShot(m_audio.clip);
				m_soundTime = 0.0f;
			}
		}
	}
}
