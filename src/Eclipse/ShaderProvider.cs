using System.Collections.Generic;
using UnityEngine;

namespace Eclipse
{
	// The shaders of the Eclipse effects.
	public enum EclipseShader
	{
		ScreenSpaceAmbientObscurance,
		Vignetting,
		SeparableBlur,
		ChromaticAberration,
		LensFlareCreate,
		BlendForBloom,
		BlurAndFlares,
		BrightPassFilter,
		FisheyeShader,
		DepthOfFieldBlur,
		DepthOfField,
		DepthOfFieldBokeh,
		FXAA3Console,
		Crossfade,
		ToneMapping
	}

	// Finds each Eclipse shader once, by name ("Eclipse/" and the member), and keeps it.
	public class ShaderProvider : SingletonBehaviour<ShaderProvider>
	{
		Dictionary<EclipseShader, Shader> m_shaders = new Dictionary<EclipseShader, Shader>();

		public Shader this[EclipseShader shader]
		{
			get
			{
				Shader found;
				if (!m_shaders.TryGetValue(shader, out found)) m_shaders[shader] = found = Shader.Find("Eclipse/" + shader);
				return found;
			}
		}
	}
}
