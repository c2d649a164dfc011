// Stand-in for the EasyTouch plug-in (a touch library), written from the game's calls: with two touches
// down, it raises On_PinchIn when they move together and On_PinchOut when they move apart.
using System;
using UnityEngine;

public class Gesture
{
	public float deltaPinch;
}

public class EasyTouch : MonoBehaviour
{
	public static event Action<Gesture> On_PinchIn, On_PinchOut;
	float m_lastDistance;

	void Update()
	{
		if (Input.touchCount != 2) { m_lastDistance = 0f; return; }
		float distance = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		float delta = m_lastDistance > 0f ? distance - m_lastDistance : 0f;
		m_lastDistance = distance;
		Action<Gesture> pinch = delta < 0f ? On_PinchIn : delta > 0f ? On_PinchOut : null;
		if (pinch != null) pinch(new Gesture { deltaPinch = Mathf.Abs(delta) });
	}
}
