using UnityEngine;

/// <summary>
/// Marks a vehicle that can take power ups; vehicles look it up.
/// </summary>
public class PhysicsVehicleBoost : MonoBehaviour
{
}
