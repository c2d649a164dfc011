using UnityEngine;

/// <summary>
/// While update is set, the arrow faces its target each frame.
/// </summary>
public class ArrowOrientation : MonoBehaviour
{
	public bool update;
	public Transform target;
	
	void Update()
	{
		if(update && target) transform.LookAt(target);
	}
}
