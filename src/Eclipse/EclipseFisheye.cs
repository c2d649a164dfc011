using System;
using System.Runtime;
using UnityEngine;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Fisheye/em&gt; effect class, deriving from the standard fisheye implementation,
	/// can be added to components and objects via &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;ConvertedFisheye&lt;/em&gt; class, utilizes a custom, compiled
	/// shader and is processed by a shader provider instead of our custom shader management
	/// system on a by-effect basis.
	/// </summary>
	[AddComponentMenu("Lorrorio/Eclipse/Camera Effects/Eclipse Fisheye")]
	[ExecuteInEditMode]
	[Serializable]
	public class EclipseFisheye : ConvertedFisheye
	{
		// UNTYPED MEMBERS ===============================================================================

		/// <summary>
		/// [Hide In Inspector] Fisheye-rendering is done using this custom shader proprietary to the
		/// fisheye-effect.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		protected Shader _fishEyeShader = null;

		// TYPED MEMBERS =================================================================================
		
		/// <summary>
		/// [Bind("Strength")] (Range(0, 1.5)) Simple connective member for Strength to bind with StrengthX and StrengthY.
		/// <para>Setting a value on this member will assign the value to StrengthX and StrengthY.</para>
		/// </summary>
		[BindProperty("Strength")]
		[Range(0f, 1.5f)]
		[SerializeField]
		private float _strength;
		/// <summary>
		/// [Bind("StrengthX")] (Range(0, 1.5)) Warp factor on x-axis.
		/// <para>--The higher, the more intense the bending on horizontal axis.</para>
		/// </summary>
		[BindProperty("StrengthX")]
		[Range(0f, 1.5f)]
		[SerializeField]
		protected float _strengthX = 0.05f;
		/// <summary>
		/// [Bind("StrengthY")] (Range(0, 1.5)) Warp factor on y-axis.
		/// <para>--The higher, the more intense the bending on vertical axis.</para>
		/// </summary>
		[BindProperty("StrengthY")]
		[Range(0f, 1.5f)]
		[SerializeField]
		protected float _strengthY = 0.05f;

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the shader used to process fisheye-effect on-screen.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public Shader FishEyeShader
		{
			get { return _fishEyeShader; }
			set
			{
				// This setter only forwards to the base; Start assigns the base shader again from
				// CheckShader.
				if (CoreValidator.Different(ref _fishEyeShader, value))
				{
					this.fishEyeShader = _fishEyeShader;
				}
			}
		}

		/// <summary>
		/// Sets or gets the strength of the fisheye-effect relative to StrengthX and StrengthY.
		/// <para>Simple getter.</para>
		/// <para>Simple setter with custom setter logic.</para>
		/// </summary>
		public float Strength
		{
			get { return _strengthX; }
			set
			{
				// Also applied when the axes were set apart since the last Strength.
				if (_strength != value || _strengthX != value || _strengthY != value)
				{
					this._strength = value;
					// Going through the axis setters rather than the fields makes them forward the
					// value to the base. There is no clamp here or there, so values outside 0 to
					// 1.5 pass through.
					this.StrengthX = value;
					this.StrengthY = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the fisheye strength on the horintal axis.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float StrengthX 
		{
			get { return _strengthX; }
			set
			{
				// Unclamped; the [Range(0, 1.5)] on the field only limits the Inspector.
				if (CoreValidator.Different(ref _strengthX, value))
				{
					this.strengthX = _strengthX;
				}
			}
		}
		/// <summary>
		/// Gets or sets the fisheye strength on the vertical axis.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public float StrengthY
		{
			get { return _strengthY; }
			set
			{
				if (CoreValidator.Different(ref _strengthY, value))
				{
					this.strengthY = _strengthY;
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
			// The shader is set before the settings are pushed, and both before base.Start(), as
			// in the other effects.
			this.fishEyeShader = this.CheckShader(ref _fishEyeShader, SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.FisheyeShader]);
			this.SynchronizeSettings();
			base.Start();
		}

		/// <summary>
		/// Pushes the bindable settings of this effect into the base-class members.
		/// </summary>
		protected override void SynchronizeSettings()
		{
			// _strength is not pushed; only the two axis values reach the base.
			this.strengthX = _strengthX;
			this.strengthY = _strengthY;
		}
	}
}
