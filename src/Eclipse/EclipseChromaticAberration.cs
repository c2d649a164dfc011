using System;
using UnityEngine;
using System.Runtime;


namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Chromatic Aberration/em&gt; effect class, deriving from the standard
	/// post-effects vignetting implementation can be added to components and objects via
	/// &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedVignetting&lt;/em&gt; class, utilizes a custom, compiled
	/// shader and is processed by a shader provider instead of our custom shader management
	/// system on a by-effect basis.
	/// </summary>
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Chromatic Aberration")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseChromaticAberration : ConvertedVignetting
	{
		// UNTYPED MEMBERS ===============================================================================
		
		/// <summary>
		/// [Hide In Inspector] This custom shader is used for vignetting-processing.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _vignetteShader = null;
		/// <summary>
		/// This custom shader is used for blurring the vignetting's destination.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Shader _separableBlurShader = null;
		/// <summary>
		/// This shader processes the chromatic aberration through destination-images.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _chromaticAberrationShader = null;

		// TYPED MEMBERS =================================================================================

		/// <summary>
		/// [Bind("Intensity")] Intensity of offset-scatter applied to RGB-channels.
		/// <para>--Setting this to zero will contour-cast static vignetting.</para>
		/// </summary>
		[BindProperty("Intensity")]
		[SerializeField]
		protected float _intensity = 0.2f;

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the chromatic-aberration's colour-intensity-settings.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float Intensity
		{
			get { return _intensity; }
			set
			{
				// No range check; zero and negative values are forwarded to chromaticAberration
				// unchanged.
				if (CoreValidator.Different(ref _intensity, value))
				{
					this.chromaticAberration = _intensity;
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
			// All three shaders of the base vignetting effect are supplied, and each must be set
			// before base.Start().
			this.vignetteShader = CheckShader(ref _vignetteShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.Vignetting]);
			this.separableBlurShader = CheckShader(ref _separableBlurShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.SeparableBlur]);
			this.chromAberrationShader = this.CheckShader(ref _chromaticAberrationShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.ChromaticAberration]);

			this.SynchronizeSettings();
			// These zeros come after SynchronizeSettings and before base.Start(). On every start
			// they override any serialized vignette intensity, blur and blur distance, leaving
			// chromatic aberration as the only setting this class drives.
			this.intensity = 0f;
			this.blur = 0f;
			this.blurDistance = 0f;
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			// Only the aberration amount is bound; the base's other settings are fixed in Start
			// rather than synchronized.
			this.chromaticAberration = _intensity;
		}
	}
}
