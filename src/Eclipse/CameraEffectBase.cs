using UnityEngine;
using System.Collections.Generic;

namespace Eclipse
{
	// Base of the camera effects: the camera's image passes through Apply.
	public abstract class CameraEffectBase : MonoBehaviour
	{
		// Draws source into destination; false when the effect drew nothing.
		public abstract bool Apply(RenderTexture source, RenderTexture destination);

		protected virtual void Start() { }

		// Pushes the serialized settings into the effect's fields.
		protected virtual void SynchronizeSettings() { }

		// Keeps a shader already set on the field, else stores the provided one.
		protected Shader CheckShader(ref Shader field, Shader provided)
		{
			if (field == null) field = provided;
			return field;
		}

		// Materials made by CreateMaterial, destroyed with the effect.
		List<Material> m_materials = new List<Material>();

		// A material for the shader, kept out of the scene.
		protected Material CreateMaterial(Shader shader)
		{
			Material material = new Material(shader);
			material.hideFlags = HideFlags.HideAndDontSave;
			m_materials.Add(material);
			return material;
		}

		protected virtual void OnDestroy()
		{
			foreach (Material material in m_materials) Destroy(material);
		}

		// Blits source through each material in turn into destination.
		protected static bool BlitThrough(RenderTexture source, RenderTexture destination, params Material[] materials)
		{
			for (int i = 0; i < materials.Length; i++)
			{
				RenderTexture next = i < materials.Length - 1 ? RenderTexture.GetTemporary(source.width, source.height) : destination;
				Graphics.Blit(source, next, materials[i]);
				if (i > 0) RenderTexture.ReleaseTemporary(source);
				source = next;
			}
			return true;
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			if (!Apply(source, destination)) Graphics.Blit(source, destination);
		}
	}
}
