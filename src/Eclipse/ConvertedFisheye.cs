/*
 * Fisheye pass: Start makes one material, and each Apply sets both strengths and blits once
 * through it into destination.
 */
using UnityEngine;

namespace Eclipse
{
	// Fisheye: bends the image by a strength on each axis.
	public class ConvertedFisheye : CameraEffectBase
	{
		public Shader fishEyeShader;
		public float strengthX, strengthY;
		public Material fisheyeMaterial;

		protected override void Start()
		{
			fisheyeMaterial = CreateMaterial(fishEyeShader);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			fisheyeMaterial.SetFloat("_StrengthX", strengthX);
			fisheyeMaterial.SetFloat("_StrengthY", strengthY);
			return BlitThrough(source, destination, fisheyeMaterial);
		}
	}
}
