using UnityEngine;

/// <summary>
/// Shows a Vector2 field in the Inspector as a range between min and max.
/// </summary>
public class MinMaxSliderAttribute : PropertyAttribute
{
	public readonly float min, max;
	
	public MinMaxSliderAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
