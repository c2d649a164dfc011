using UnityEngine;

/// <summary>
/// What the physics vehicles share: the centre of mass and the engine's push.
/// </summary>
public class PhysicsVehicleBase : MonoBehaviour
{
	public Transform centerOfMass;
	public float enginePower = 1000.0f;
	public float forceMultiplier = 1.0f;
}
