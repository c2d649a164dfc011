using UnityEngine;

/// <summary>
/// While enabled, InputManager adds the keyboard to its object's input.
/// </summary>
public class PhysicsVehicleKeyboardInput : MonoBehaviour
{
}
