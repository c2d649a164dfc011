/*
 * Depth of field: Start makes three materials, and Apply sets focus, foreground mode and bokeh
 * texture, then chains them through BlitThrough.
 */
using UnityEngine;

namespace Eclipse
{
	// Which planes the depth of field blurs.
	public enum Dof34QualitySetting
	{
		OnlyBackground,
		BackgroundAndForeground
	}

	// Depth of field: sharp around focalPoint over focalSize, with bokeh.
	public class ConvertedDepthOfField : CameraEffectBase
	{
		public Shader dofBlurShader, dofShader, bokehShader;
		public Texture2D bokehTexture;
		public Dof34QualitySetting quality;
		public float focalPoint, focalSize;
		public Material dofBlurMaterial, dofMaterial, bokehMaterial;

		protected override void Start()
		{
			dofBlurMaterial = CreateMaterial(dofBlurShader);
			dofMaterial = CreateMaterial(dofShader);
			bokehMaterial = CreateMaterial(bokehShader);
		}

		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			dofMaterial.SetFloat("_FocalPoint", focalPoint);
			dofMaterial.SetFloat("_FocalSize", focalSize);
			// 1 only for BackgroundAndForeground; OnlyBackground sends 0.
			dofMaterial.SetFloat("_Foreground", quality == Dof34QualitySetting.BackgroundAndForeground ? 1f : 0f);
			bokehMaterial.SetTexture("_BokehTex", bokehTexture);
			// The blur comes first and the dof material last, so only the dof pass writes into
			// destination.
			return BlitThrough(source, destination, dofBlurMaterial, bokehMaterial, dofMaterial);
		}
	}
}
