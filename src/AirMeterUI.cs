using UnityEngine;

/// <summary>
/// Copies airValue to the NGUI sprite fill every frame.
/// </summary>
public class AirMeterUI : MonoBehaviour 
{
	public UISprite bar;	//the air meter that moves
	
	[HideInInspector]
	public float airValue = 1.0f;	//normalized value for the air meter
	
	
	//Moves the bar
	void Update()
	{
		bar.fillAmount = airValue; 
	}
}
