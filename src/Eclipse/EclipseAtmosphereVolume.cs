using UnityEngine;

namespace Eclipse
{
	// A trigger volume whose atmosphere a viewer's camera blends to while inside.
	public class EclipseAtmosphereVolume : MonoBehaviour
	{
		public Texture2D Atmosphere;
		public float InterpolationDelay;

		void OnTriggerEnter(Collider other)
		{
			EclipseAtmosphereViewer viewer = other.GetComponent<EclipseAtmosphereViewer>();
			if (viewer != null) viewer.EnterVolume(this);
		}

		void OnTriggerExit(Collider other)
		{
			EclipseAtmosphereViewer viewer = other.GetComponent<EclipseAtmosphereViewer>();
			if (viewer != null) viewer.ExitVolume(this);
		}
	}
}
