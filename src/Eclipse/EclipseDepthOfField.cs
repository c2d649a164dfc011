using UnityEngine;
using System;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Depth of Field/em&gt; effect class, deriving from the standard DoF-effect
	/// class can be added to components and objects via &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedDepthOfField&lt;/em&gt; class, utilizes a custom, compiled
	/// shader and is processed by a shader provider instead of our custom shader management
	/// system on a by-effect basis.
	/// </summary>
	[RequireComponent(typeof(EclipseOpticalSystem))]
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Depth of Field")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseDepthOfField : ConvertedDepthOfField
	{
		// UNTYPED MEMBERS ===============================================================================

		/// <summary>
		/// This custom shader handles various blurring-techniques used throughout the DoF-effect.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Shader _blurShader = null; 
		/// <summary>
		/// This custom shader is used for calculating the general DoF-distances.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _dofShader = null;
		/// <summary>
		/// This custom shader handles all blurring, resulting to bokeh for the DoF-effect.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Shader _bokehShader = null;
		/// <summary>
		/// This field is hidden and never set from code here. Whatever is serialized is handed to
		/// the base by SynchronizeSettings.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Texture2D _bokehTexture = null;

		// LIFECYCLE =====================================================================================

		/// <summary>
		/// &lt;div class = "lifecyclehook"&gt;
		/// &lt;p&gt;
		/// Standard MonoBehaviour-Method &lt;em&gt;Start"&lt;/em&gt; (linked from Unity):&lt;br /&gt;&lt;a href="http://docs.unity3d.com/ScriptReference/MonoBehaviour.Start.html" target="_blank"&gt;See this member in the unity-documentation&lt;/a&gt; for additional information.
		/// &lt;/p&gt;
		/// &lt;/div&gt;
		/// Performs plain &lt;i&gt;Start&lt;/i&gt;-behaviour in order to initialize the effect and
		/// enforces the original behaviour by explicit invocation of &lt;i&gt;base.Start()&lt;/i&gt;.
		/// </summary>
		protected override void Start()
		{
			this.dofBlurShader = this.CheckShader(ref _blurShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.DepthOfFieldBlur]);
			this.dofShader = this.CheckShader(ref _dofShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.DepthOfField]);
			this.bokehShader = this.CheckShader(ref _bokehShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.DepthOfFieldBokeh]);

			this.SynchronizeSettings();
			// Forced on every start after SynchronizeSettings, so a serialized quality setting
			// never survives Start.
			this.quality = Dof34QualitySetting.BackgroundAndForeground;
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			this.bokehTexture = _bokehTexture;
		}

		// INHERITED-MEMBERS =============================================================================

		/// <summary>
		/// &lt;div class = "lifecyclehook"&gt;
		/// &lt;p&gt;
		/// Standard MonoBehaviour-Method &lt;em&gt;Update"&lt;/em&gt; (linked from Unity):&lt;br /&gt;&lt;a href="http://docs.unity3d.com/ScriptReference/MonoBehaviour.Update.html" target="_blank"&gt;See this member in the unity-documentation&lt;/a&gt; for additional information.
		/// &lt;/p&gt;
		/// &lt;/div&gt;
		/// Standard &lt;em&gt;Update&lt;/em&gt;-method operating on every rendered-frame:
		/// Gathers detail DoF-data from calculated blur-limitations and feeds focalpoint and focal size
		/// into base-class members.
		/// </summary>
		protected virtual void Update()
		{
			float nearDistance, farDistance;
			this.CalculateBlurLimits(out nearDistance, out farDistance);
			// These are the midpoint of the sharp range and its width, and the width is never
			// negative. Example: near 4549.6 and far 5549.4 give focalPoint about 5049.5 and
			// focalSize about 999.8.
			this.focalPoint = (nearDistance + farDistance) / 2f;
			this.focalSize = Mathf.Max(farDistance - nearDistance, 0f);
		}

		/// <summary>
		/// Calculates proper near- and far-distances for DoF-Object in order to determine blur-limitations.
		/// </summary>
		/// <param name="near">Out member stipulating the near-distance for DoF-blur effect.</param>
		/// <param name="far">Out member stipulating the far-distance for DoF-blur effect.</param>
		public void CalculateBlurLimits(out float near, out float far)
		{
			// Fallback when no EclipseOpticalSystem is found: the widest possible range, starting
			// just above zero.
			near = float.Epsilon;
			far = float.MaxValue;

			EclipseOpticalSystem optics = this.GetComponent<EclipseOpticalSystem>();
			if (optics != null)
			{
				// fprime is the hyperfocal distance, f²/(N·c) + f, from FocalLength f, FNumber N
				// and CircleOfConfusionDiameter c, and all lengths must share one unit. Example: f
				// 50, N 2, c 0.025 gives 50050.
				float fprime = optics.FocalLength * optics.FocalLength / optics.FNumber / optics.CircleOfConfusionDiameter + optics.FocalLength;
				float sprime = optics.FocusDistance * (fprime - optics.FocalLength);
				float div = fprime + optics.FocusDistance - 2f * optics.FocalLength;
				if (div == 0f)
				{
					// A zero denominator maps to MaxValue or 0 by the sign of the numerator
					// instead of producing infinity or NaN.
					if (sprime > 0f) near = float.MaxValue; else near = 0f;
				}
				else
				{
					// Near limit s(H − f)/(H + s − 2f). Example: focus 5000 with H 50050 gives
					// 2.5e8 / 54950 ≈ 4549.6.
					near = sprime / div;
				}
				// calc far
				float div2 = fprime - optics.FocusDistance;
				// At or beyond a focus of fprime the far limit is unbounded and stored as MaxValue.
				if (div2 <= 0f)
				{
					if (sprime > 0f) far = float.MaxValue; else far = 0f;
				}
				else
				{
					// Example: 2.5e8 / 45050 ≈ 5549.4.
					far = sprime / div2;
				}
			}
		}
	}
}
