/*
 * Ambient obscurance pass: Start makes one material from aoShader through CreateMaterial, and each
 * Apply copies the public settings onto it before blitting the image straight through into
 * destination.
 */
using UnityEngine;

namespace Eclipse
{
	// Screen space ambient obscurance.
	public class ConvertedAmbientObscurance : CameraEffectBase
	{
		public Shader aoShader;
		public float intensity, radius, blurFilterDistance;
		public int blurIterations, downsample;
		public Texture2D rand;
		public Material aoMaterial;

		protected override void Start()
		{
			aoMaterial = CreateMaterial(aoShader);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			aoMaterial.SetFloat("_Intensity", intensity);
			aoMaterial.SetFloat("_Radius", radius);
			aoMaterial.SetFloat("_BlurFilterDistance", blurFilterDistance);
			// Integer settings go in through SetFloat, so blurIterations 4 reaches the shader as
			// 4.0.
			aoMaterial.SetFloat("_BlurIterations", blurIterations);
			aoMaterial.SetFloat("_Downsample", downsample);
			aoMaterial.SetTexture("_Rand", rand);
			return BlitThrough(source, destination, aoMaterial);
		}
	}
}
