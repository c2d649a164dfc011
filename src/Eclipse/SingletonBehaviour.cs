using UnityEngine;

namespace Eclipse
{
	// A behaviour the scene has once: found, else made on a new object.
	public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T m_instance;

		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so it is looked for again.
				if (m_instance == null)
				{
					m_instance = FindObjectOfType<T>();
					if (m_instance == null) m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return m_instance;
			}
		}
	}
}
