using UnityEngine;

/// <summary>
/// Counts the studs the player has earned.
/// </summary>
public class StudCounter : MonoBehaviour
{
	public int total { get; private set; }
	
	public void AddStuds(int studs)
	{
		total += studs;
	}
}
