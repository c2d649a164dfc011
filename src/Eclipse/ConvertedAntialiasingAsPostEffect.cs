/*
 * Antialiasing pass: Start builds a single material from shaderFXAAIII, and Apply sets the three
 * edge values on it every frame and blits once, so changed fields show on the next Apply.
 */
using UnityEngine;

namespace Eclipse
{
	// FXAA antialiasing as an image effect.
	public class ConvertedAntialiasingAsPostEffect : CameraEffectBase
	{
		public Shader shaderFXAAIII;
		public float edgeThresholdMin, edgeThreshold, edgeSharpness;
		public Material materialFXAAIII;

		protected override void Start()
		{
			materialFXAAIII = CreateMaterial(shaderFXAAIII);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			materialFXAAIII.SetFloat("_EdgeThresholdMin", edgeThresholdMin);
			materialFXAAIII.SetFloat("_EdgeThreshold", edgeThreshold);
			materialFXAAIII.SetFloat("_EdgeSharpness", edgeSharpness);
			return BlitThrough(source, destination, materialFXAAIII);
		}
	}
}
