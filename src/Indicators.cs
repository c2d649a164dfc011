using UnityEngine;

/// <summary>
/// The race's on-screen indicators, its child objects, shown or hidden together.
/// </summary>
public class Indicators : MonoBehaviour
{
	public void SetEnable(bool enable)
	{
		for(int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).gameObject.SetActive(enable);
		}
	}
}
