using UnityEngine;

namespace Eclipse
{
	// The camera's lens, lengths in millimetres: 50 mm at f/2, 0.025 mm circle of confusion, focused at 5 m.
	public class EclipseOpticalSystem : MonoBehaviour
	{
		public float FocalLength = 50f;
		public float FNumber = 2f;
		public float CircleOfConfusionDiameter = 0.025f;
		public float FocusDistance = 5000f;
	}
}
