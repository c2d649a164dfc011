using UnityEngine;
using System;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Antialiasing/em&gt; effect class, deriving from the
	/// standard antialiasing implementation, can be added to components and objects
	/// via &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedAntialiasingAsPostEffect&lt;/em&gt; class, utilizes a
	/// custom shader compiled especially for this package and is processed by a shader
	/// provider instead of our custom shader management system on a by-effect basis.
	/// </summary>
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Antialiasing")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseAntialiasing : ConvertedAntialiasingAsPostEffect
	{
		// UNTYPED MEMBERS ===============================================================================

		/// <summary>
		/// This custom shader contains the antialiasing shader-code for the whole effect and covers
		/// three passes:
		/// <para>1: Generation of the luma-map stored in the alpha-channel of the source.</para>
		/// <para>2: Detection of edges by comparison of luma-map-colours and blurring of those edges afterwards.</para>
		/// <para>3: Resulting composition-phase where the primary image is merged with the blurred edges into the destination.</para>
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _shaderFXAA3 = null;

		// TYPED MEMBERS =================================================================================

		/// <summary>
		/// [Bind("EdgeMinThreshold")] The local minimum of the edge colour-threshold.
		/// <para>--Lower this value if important edges have been missed in the effect.</para>
		/// </summary>
		[BindProperty("EdgeMinThreshold")]
		[SerializeField]
		protected float _edgeMinThreshold = 0.05f;
		/// <summary>
		/// [Bind("EdgeThreshold")] The edge colour-threshold for which smoothing will be applied.
		/// <para>--Lower this value if important edges have been missed in the effect.</para>
		/// </summary>
		[BindProperty("EdgeThreshold")]
		[SerializeField]
		protected float _edgeThreshold = 0.2f;
		/// <summary>
		/// [Bind("EdgeSharpness")] The edge smoothing-sharpness.
		/// <para>--The lower this value, the softer the edges become in the effect.</para>
		/// </summary>
		[BindProperty("EdgeSharpness")]
		[SerializeField]
		protected float _edgeSharpness = 4f;

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the edge-smoothing's local minimim threshold.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float EdgeMinThreshold
		{
			// No range check here: any float, including negative values, is forwarded to
			// edgeThresholdMin when it differs from the stored one.
			get { return _edgeMinThreshold; }
			set
			{
				if (CoreValidator.Different(ref _edgeMinThreshold, value))
				{
					this.edgeThresholdMin = _edgeMinThreshold;
				}
			}
		}

		/// <summary>
		/// Gets or sets the edge-smoothing threshold.
		/// </summary>
		public float EdgeThreshold
		{
			// Same change-only rule as EdgeMinThreshold. Nothing keeps EdgeThreshold above
			// EdgeMinThreshold.
			get { return _edgeThreshold; }
			set
			{
				if (CoreValidator.Different(ref _edgeThreshold, value))
				{
					this.edgeThreshold = _edgeThreshold;
				}
			}
		}

		/// <summary>
		/// Gets or sets the edges' smoothing sharpness-settings.
		/// <para>0.3:  &gt;Strong Sharpness&lt; &lt;=&gt; (2.0:  &gt;Soft Averaging&lt;)</para>
		/// </summary>
		public float EdgeSharpness
		{
			// Unbounded like the thresholds; the 0.3 to 2.0 scale in the summary is not enforced.
			get { return _edgeSharpness; }
			set
			{
				if (CoreValidator.Different(ref _edgeSharpness, value))
				{
					this.edgeSharpness = _edgeSharpness;
				}
			}
		}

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
			// The FXAA shader comes from the shared provider and has to be in place before
			// base.Start() runs. Settings are pushed before it for the same reason.
			shaderFXAAIII = CheckShader(ref _shaderFXAA3, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.FXAA3Console]);
			this.SynchronizeSettings();
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			// Field names differ from the base: _edgeMinThreshold maps to edgeThresholdMin. Keep
			// this list in step with the three setters, since serialized values bypass them.
			this.edgeThresholdMin = _edgeMinThreshold;
			this.edgeThreshold = _edgeThreshold;
			this.edgeSharpness = _edgeSharpness;
		}
	}
}
