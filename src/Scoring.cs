using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the points scored under each name, and their total.
/// </summary>
public class Scoring : MonoBehaviour
{
	private Dictionary<string, int> m_scores = new Dictionary<string, int>();
	
	public int total { get; private set; }
	
	public void AddScore(string name, int points)
	{
		m_scores[name] = GetScore(name) + points;
		total += points;
	}
	
	public int GetScore(string name)
	{
		int points;
		return m_scores.TryGetValue(name, out points) ? points : 0;
	}
}
