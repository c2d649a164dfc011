/*
 * Vignetting pass with three materials made in Start; Apply sets blur distance, intensity, blur
 * and aberration, then chains them.
 */
using UnityEngine;

namespace Eclipse
{
	// Vignetting with blur and chromatic aberration.
	public class ConvertedVignetting : CameraEffectBase
	{
		public Shader vignetteShader, separableBlurShader, chromAberrationShader;
		public float intensity, blur, blurDistance, chromaticAberration;
		public Material vignetteMaterial, separableBlurMaterial, chromAberrationMaterial;

		protected override void Start()
		{
			vignetteMaterial = CreateMaterial(vignetteShader);
			separableBlurMaterial = CreateMaterial(separableBlurShader);
			chromAberrationMaterial = CreateMaterial(chromAberrationShader);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			separableBlurMaterial.SetFloat("_BlurDistance", blurDistance);
			vignetteMaterial.SetFloat("_Intensity", intensity);
			vignetteMaterial.SetFloat("_Blur", blur);
			chromAberrationMaterial.SetFloat("_ChromaticAberration", chromaticAberration);
			// BlitThrough takes two temporaries: blur writes the first, vignette reads it into the
			// second and releases it, and aberration writes destination and releases the second.
			return BlitThrough(source, destination, separableBlurMaterial, vignetteMaterial, chromAberrationMaterial);
		}
	}
}
