/*
 * Start makes four materials; each Apply sets the threshold, spread, iterations and intensity,
 * then BlitThrough chains all four, the first three writing to temporaries the size of source and
 * the last into destination.
 */
using UnityEngine;

namespace Eclipse
{
	// Bloom: bright pass, blur and flares, lens flare, then a blend over the image.
	public class ConvertedBloom : CameraEffectBase
	{
		public Shader lensFlareShader, screenBlendShader, blurAndFlaresShader, brightPassFilterShader;
		public float bloomIntensity, bloomThreshhold, sepBlurSpread;
		public int bloomBlurIterations;
		public Material lensFlareMaterial, screenBlend, blurAndFlaresMaterial, brightPassFilterMaterial;

		protected override void Start()
		{
			lensFlareMaterial = CreateMaterial(lensFlareShader);
			screenBlend = CreateMaterial(screenBlendShader);
			blurAndFlaresMaterial = CreateMaterial(blurAndFlaresShader);
			brightPassFilterMaterial = CreateMaterial(brightPassFilterShader);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			brightPassFilterMaterial.SetFloat("_Threshhold", bloomThreshhold);
			blurAndFlaresMaterial.SetFloat("_Spread", sepBlurSpread);
			// The integer count goes through SetFloat; lensFlareMaterial receives no settings from
			// Apply.
			blurAndFlaresMaterial.SetFloat("_Iterations", bloomBlurIterations);
			screenBlend.SetFloat("_Intensity", bloomIntensity);
			return BlitThrough(source, destination, brightPassFilterMaterial, blurAndFlaresMaterial, lensFlareMaterial, screenBlend);
		}
	}
}
