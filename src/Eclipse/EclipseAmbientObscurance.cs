using UnityEngine;
using System;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Ambient Obscurance/em&gt; effect class, deriving from the
	/// standard ambient obscurance implementation, can be added to components and objects
	/// via &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedAmbientObscurance&lt;/em&gt; class, utilizes a
	/// custom shader compiled especially for this package and is processed by a shader
	/// provider instead of our custom shader management system on a by-effect basis.
	/// </summary>
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Ambient Obscurance")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseAmbientObscurance : ConvertedAmbientObscurance
	{
		// STATIC MEMBERS ================================================================================

		/// <summary>
		/// Stipulates a set of preset values that may be applied to the core members in Screen
		/// Space Ambient Obscurance (SSAO).
		/// </summary>
		public enum QualityPreset
		{
			/// <summary>
			/// Unity serializes _quality by its integer value, so reordering or inserting members
			/// changes the preset stored in existing scenes and prefabs. Custom has no case in the
			/// Quality setter and applies no settings.
			/// </summary>
			High,
			Medium,
			Low,
			Custom
		}

		// UNTYPED MEMBERS ===============================================================================

		/// <summary>
		/// This shader is used to produce a custom SSAO-result. It will internally be rendered to a
		/// custom texture of full or reduced-size, and eventually merged with the original image.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _ambientObscuranceShader = null;

		// TYPED MEMBERS =================================================================================

		/// <summary>
		/// [Bind("Quality")] Sets the default preset of settings to apply to the effect.
		/// </summary>
		[BindProperty("Quality")]
		[SerializeField]
		protected QualityPreset _quality = QualityPreset.High;

		/// <summary>
		/// Whether or not a SSAO preset is currently being applied.
		/// </summary>
		private bool _applyingPreset = false;

		/// <summary>
		/// [Bind("Intensity")] (Range(0, 3)) Stipulates how much occlusion to apply (0-3).
		/// </summary>
		[BindProperty("Intensity")]
		[Range(0f, 3f)]
		[SerializeField]
		protected float _intensity = 0.5f;

		/// <summary>
		/// [Bind("Radius")] (Range(0.1, 3)) The assumed radius for assumed occluding objects (0.1-3).
		/// </summary>
		[BindProperty("Radius")]
		[Range(0.1f, 3f)]
		[SerializeField]
		protected float _radius = 0.2f;

		/// <summary>
		/// [Bind("BlurFilterDistance"),Range(0, 5)] The distance for the blurring filter (0-5).
		/// <para>--It is recommended to use values close to 1.25; otherwise additional artifacts may be seen.</para>
		/// </summary>
		[BindProperty("BlurFilterDistance")]
		[Range(0f, 5f)]
		[SerializeField]
		protected float _blurFilterDistance = 1.25f;

		/// <summary>
		/// [Bind("BlurIterations")] (Range(0, 3)) Beautifies far away edges; may not be noticed at close quarters.
		/// </summary>
		[BindProperty("BlurIterations")]
		[Range(0, 3)]
		[QuickEditorHeader("Advanced Settings")]
		[SerializeField]
		protected int _blurIterations = 1;

		/// <summary>
		/// [Bind("Downsample")] (Range(0, 1)) Produces the ambient obscurance texture at a reduced resolution.
		/// </summary>
		[BindProperty("Downsample")]
		[Range(0, 1)]
		[QuickEditorHeader("Advanced Settings")]
		[SerializeField]
		protected int _downsample = 0;

		/// <summary>
		/// [Bind("Rand")] This texture contains randomized information and underlies further processing.
		/// If no texture is specified, a built-in texture will be used instead, which generates invisible
		/// tiling artifacts.
		/// </summary>
		[BindProperty("Rand")]
		[SerializeField]
		protected Texture2D _rand = null;

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the effect's current preset, which will reset all SSAO-related settings to
		/// prefirgured values.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public QualityPreset Quality
		{
			get { return _quality; }
			set
			{
				// Assigning the current preset does nothing, and the flag blocks a nested Quality
				// assignment while a preset is being applied.
				if (_quality != value && !_applyingPreset)
				{
					_applyingPreset = true;
					// Presets only touch BlurIterations and Downsample; Intensity, Radius,
					// BlurFilterDistance and Rand keep their values. Low, for example, gives 0
					// blur iterations at reduced resolution (Downsample 1).
					switch (value)
					{
						case QualityPreset.High:
							BlurIterations = 3;
							Downsample = 0;
							break;
						case QualityPreset.Medium:
							BlurIterations = 1;
							Downsample = 0;
							break;
						case QualityPreset.Low:
							BlurIterations = 0;
							Downsample = 1;
							break;
					}
					// Must stay after the switch: the BlurIterations and Downsample setters set
					// _quality to Custom when they change, and this line writes the chosen preset
					// back over that.
					_quality = value;
					_applyingPreset = false;
				}
			}
		}

		/// <summary>
		/// Gets or sets the &lt;em&gt;AmbientObscurance&lt;/em&gt; intensity-level (0-3).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float Intensity
		{
			get { return _intensity; }
			set
			{
				// The range matches the [Range(0, 3)] on the field; the base member is updated
				// only when Clamp returns true.
				if (CoreValidator.Clamp(ref _intensity, value, 0f, 3f))
				{
					this.intensity = _intensity;
				}
			}
		}

		/// <summary>
		/// Gets or sets the room-size of the assumed volume surrounding the camera, which provides
		/// additional occlusion. (0.1-3).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float Radius
		{
			get { return _radius; }
			set
			{
				if (CoreValidator.Clamp(ref _radius, value, 0.1f, 3f))
				{
					this.radius = _radius;
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance for the blurring filter (0-5).
		/// <para>--It is recommended to use values close to 1.25; otherwise additional artifacts may be seen.</para>
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float BlurFilterDistance
		{
			get { return _blurFilterDistance; }
			set
			{
				if (CoreValidator.Clamp(ref _blurFilterDistance, value, 0f, 5f))
				{
					this.blurFilterDistance = _blurFilterDistance;
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of blurring iterations (0-3). (Beautifies far away edges; may not
		/// be noticed at close quarters).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public int BlurIterations
		{
			get { return _blurIterations; }
			set
			{
				// Unlike the float setters, a change here also marks the preset as Custom, so a
				// hand-tuned value does not read back as a preset. It writes _quality directly
				// rather than through Quality, so no preset is reapplied.
				if (CoreValidator.Clamp(ref _blurIterations, value, 0, 3))
				{
					this._quality = QualityPreset.Custom;
					this.blurIterations = _blurIterations;
				}
			}
		}

		/// <summary>
		/// Gets or sets the downsampling-ratio used on the ambient obscurance image, before it is
		/// blended to the primary image (0-1).
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public int Downsample
		{
			get { return _downsample; }
			set
			{
				// Same rule as BlurIterations: range 0 to 1, and a change switches the preset to
				// Custom.
				if (CoreValidator.Clamp(ref _downsample, value, 0, 1))
				{
					this._quality = QualityPreset.Custom;
					this.downsample = _downsample;
				}
			}
		}

		/// <summary>
		/// Gets or sets the random texture, which is used to randomize some samples and create the
		/// SSAO. If no texture is specified, a built-in texture will be used, which generates
		/// invisible tiling artifacts.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public Texture2D Rand
		{
			get { return _rand; }
			set
			{
				// Null passes through like any other value and is forwarded to the base.
				if (CoreValidator.Different(ref _rand, value))
				{
					rand = _rand;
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
			// The shader must be assigned before base.Start() runs. SynchronizeSettings copies
			// serialized values that may have been edited in the Inspector without going through
			// the setters.
			aoShader = this.CheckShader(ref _ambientObscuranceShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.ScreenSpaceAmbientObscurance]);
			this.SynchronizeSettings();
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			// Needed because the property setters forward only on change. Fields restored by
			// serialization or edited in the Inspector bypass them.
			this.intensity = _intensity;
			this.radius = _radius;
			this.blurIterations = _blurIterations;
			this.blurFilterDistance = _blurFilterDistance;
			this.downsample = _downsample;
			this.rand = _rand;
		}
	}
}
