using System;
using UnityEngine;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Bloom/em&gt; effect class, deriving from the standard
	/// bloom implementation, can be added to components and objects via
	/// &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedBloom&lt;/em&gt; class, utilizes a custom, compiled
	/// shader and is processed by a shader provider instead of our custom shader management
	/// system on a by-effect basis.
	/// </summary>
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Bloom")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseBloom : ConvertedBloom
	{
		// UNTYPED MEMBERS ===============================================================================
		
		/// <summary>
		/// [Hide In Inspector] This custom shader is used for lens-flare generation in the bloom effect.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _lensFlareShader = null;
		/// <summary>
		/// This custom shader is used for composition purposes in the bloom-effect.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Shader _screenBlendShader = null;
		/// <summary>
		/// This custom shader handles the blur pyramid generation and lens flare application
		/// in the bloom-effect.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected Shader _blurAndFlaresShader = null;
		/// <summary>
		/// This custom shader is used for generating a mask later processed into a blur pyramid.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _brightPassFilterShader = null;

		// TYPED MEMBERS =================================================================================

		/// <summary>
		/// [Bind("Intensity")] The base intensity-value of the bloom-effect.
		/// </summary>
		[BindProperty("Intensity")]
		[SerializeField]
		protected float _intensity = 0.5f;
		/// <summary>
		/// [Bind("Threshold")] (Range(-0.05, 4)) Threshold-value for generating the base mask which will finally be blurred.
		/// </summary>
		[BindProperty("Threshold")]
		[Range(-0.05f, 4f)]
		[SerializeField]
		protected float _threshold = 0.5f;
		/// <summary>
		/// [Bind("BlurIterations")] (Range(1, 4)) Sets the number of blur iterations for the primary bloom image (ie. base blur-pyramid).
		/// </summary>
		[BindProperty("BlurIterations")]
		[Range(1, 4)]
		[SerializeField]
		protected int _blurIterations = 2;
		/// <summary>
		/// [Bind("SampleDistance") (Range(0.1, 10))] Sets the distance for samples used for blurring.
		/// </summary>
		[BindProperty("SampleDistance")]
		[Range(0.1f, 10f)]
		[SerializeField]
		protected float _sampleDistance = 2.5f;

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the base intensity for this bloom effect.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float Intensity
		{
			// Intensity is not clamped, unlike the other three settings; any change is forwarded
			// to bloomIntensity.
			get { return _intensity; }
			set
			{
				if (CoreValidator.Different(ref _intensity, value))
				{
					this.bloomIntensity = _intensity;
				}
			}
		}

		/// <summary>
		/// Gets the (using-term: blend-in) threshold to which a pixel has to pass in order to
		/// be colored into the bloom-mask (in range [-0.05, 4]).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float Threshold
		{
			get { return _threshold; }
			set
			{
				// The range reaches slightly below zero, to -0.05. The base member keeps its own
				// spelling, bloomThreshhold.
				if (CoreValidator.Clamp(ref _threshold, value, -0.05f, 4f))
				{
					this.bloomThreshhold = _threshold;
				}
			}
		}

		/// <summary>
		/// Stipulates the amount of blurring-iterations the bloom-image passes through (in range [1, 4]).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public int BlurIterations
		{
			get { return _blurIterations; }
			set
			{
				// Clamped to 1 to 4, so an assignment of 0 ends up as 1 and an assignment of 6 as
				// 4.
				if (CoreValidator.Clamp(ref _blurIterations, value, 1, 4))
				{
					this.bloomBlurIterations = _blurIterations;
				}
			}
		}

		/// <summary>
		/// Stipulates the distance of samples during blurring stages, in which will be further samples,
		/// will in result cause a higher blurring-intensity (in range [0.1, 10]).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float SampleDistance
		{
			get { return _sampleDistance; }
			set
			{
				// Maps to the base member sepBlurSpread. Values outside 0.1 to 10 are clamped.
				if (CoreValidator.Clamp(ref _sampleDistance, value, 0.1f, 10f))
				{
					this.sepBlurSpread = _sampleDistance;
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
			// All four shaders are fetched from the shared provider and assigned to the base
			// before SynchronizeSettings and base.Start(). This way the base starts with the
			// provider's shaders and the current settings.
			this.lensFlareShader = this.CheckShader(ref _lensFlareShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.LensFlareCreate]);
			this.screenBlendShader = this.CheckShader(ref _screenBlendShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.BlendForBloom]);
			this.blurAndFlaresShader = this.CheckShader(ref _blurAndFlaresShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.BlurAndFlares]);
			this.brightPassFilterShader = this.CheckShader(ref _brightPassFilterShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.BrightPassFilter]);

			this.SynchronizeSettings();
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			// Mirrors the four setters, so a setting added to one must be added to the other.
			// Values restored by serialization never pass through the setters.
			this.bloomIntensity = _intensity;
			this.bloomThreshhold = _threshold;
			this.bloomBlurIterations = _blurIterations;
			this.sepBlurSpread = _sampleDistance;
		}
	}
}
