/*
 * Derives from Accelerometer without adding or overriding any members.
 */
using UnityEngine;
public class AccelerometerInput : Accelerometer
{
	
}
