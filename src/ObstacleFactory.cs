using UnityEngine;

/// <summary>
/// Makes obstacles: a copy of one of its prefabs, picked at random, or null without any.
/// </summary>
public class ObstacleFactory : MonoBehaviour
{
	public GameObject[] obstacles;
	
	public GameObject CreateObstacles()
	{
		if(obstacles == null || obstacles.Length == 0) return null;
		
		return Instantiate(obstacles[Random.Range(0, obstacles.Length)]) as GameObject;
	}
}
