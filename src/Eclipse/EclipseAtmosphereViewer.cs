using UnityEngine;
using System;
using System.Collections.Generic;

namespace Eclipse
{
	/// <summary>
	/// The &lt;em&gt;Eclipse Atmosphere Viewer&lt;/em&gt; effect class, deriving from the standard
	/// eclipse post-effect base can be added to components and objects via
	/// &lt;strong&gt;AddComponentMenu&lt;/strong&gt;.
	/// The most notable difference is that this class exposes only bindable members, as
	/// implemented in the &lt;em&gt;CameraEffectBase&lt;/em&gt; class.
	/// <para>Atmosphere viewer enables users to switch interpolate between atmospheres by entering
	/// and leaving atmosphere-volumes.</para>
	/// <para>This effect is non-toggleable. Enabling/disabling this component is insufficient to remove
	/// this effect from its processing queue if it has been added.</para>
	/// </summary>
	[RequireComponent(typeof(Camera))]
	[Serializable]
	public class EclipseAtmosphereViewer : CameraEffectBase
	{
		/// <summary>
		/// Edge length of a single square of the atmosphere lookup-texture.
		/// </summary>
		private const int TONEMAP_SIZE = 32;

		// TYPED MEMBERS =================================================================================

		/// <summary>
		/// [Bind("DefaultAtmosphere")] The default atmosphere texture to apply if no atmosphere-volume is active.
		/// </summary>
		[BindProperty("DefaultAtmosphere")]
		[SerializeField]
		private Texture2D _defaultAtmosphere = null;

		/// <summary>
		/// An intermediate representation of the source. This result will be used as the source in
		/// the next iteration of the updated loop.
		/// </summary>
		private RenderTexture _sourceAtmosphere;
		/// <summary>
		/// Contains the processed tonemap image with different attributes of the target atmosphere-texture
		/// but the same dimensions as the source.
		/// </summary>
		private RenderTexture _interpAtmosphere;
		/// <summary>
		/// Contains the texture to fully assign to the complete image.
		/// </summary>
		private Texture2D _targetAtmosphere;
		/// <summary>
		/// Stipulates the shader to process the interpolated result with.
		/// </summary>
		private Material _atmosphereInterpMaterial;
		/// <summary>
		/// Stipulates the shader to use for applying the resulting collection of atmosphere-volumes
		/// to the resulting source.
		/// </summary>
		private Material _atmosphereApplyMaterial;
		/// <summary>
		/// The total amount of time to apply changes.
		/// </summary>
		private float _interpolationDelay;
		/// <summary>
		/// The time at which the interpolation of atmosphere-data should start.
		/// </summary>
		private float _interpolationStartTime;
		/// <summary>
		/// The time at which the interpolation of atmosphere-data should end.
		/// </summary>
		private float _interpolationEndTime;
		/// <summary>
		/// Whether or not the effect has been initialized.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// Stipulates the list of atmosphere-volumes contributing to the final atmosphere-output.
		/// </summary>
		private List<EclipseAtmosphereVolume> _volumes = new List<EclipseAtmosphereVolume>();

		// GETTERS/SETTERS ===============================================================================

		/// <summary>
		/// Gets or sets the default atmosphere-texture to apply where nothing else is specified.
		/// <para>Simple getter/setter with custom setter logic.</para>
		/// </summary>
		public Texture2D DefaultAtmosphere
		{
			get { return _defaultAtmosphere; }
			set { _defaultAtmosphere = value; }
		}

		// CUSTOM MEMBERS ================================================================================

		/// <summary>
		/// Performs one-time dependency initialization.
		/// </summary>
		private void Initialize()
		{
			// If this component is initializing for the first time, initialize all rendering ressources.
			if (!_initialized)
			{
				// If no default-value has been specified, generate the default atmosphere texture.
				if (DefaultAtmosphere == null)
				{
					// This only happens on the first enable. Because Initialize runs once per
					// instance, a later null assigned to DefaultAtmosphere is not regenerated.
					DefaultAtmosphere = GenerateDefaultAtmosphere();
				}

				// _initialized makes disabling and re-enabling reuse these materials and render
				// textures instead of allocating new ones. HideAndDontSave keeps them out of the
				// hierarchy and out of saved scenes.
				_atmosphereInterpMaterial = new Material(SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.Crossfade]);
				_atmosphereInterpMaterial.hideFlags = HideFlags.HideAndDontSave;

				_atmosphereApplyMaterial = new Material(SingletonBehaviour<ShaderProvider>.Instance[EclipseShader.ToneMapping]);
				_atmosphereApplyMaterial.hideFlags = HideFlags.HideAndDontSave;

				// Initialize source- and destination-textures.
				_sourceAtmosphere = new RenderTexture(TONEMAP_SIZE * TONEMAP_SIZE, TONEMAP_SIZE, 0, RenderTextureFormat.ARGB32);
				_sourceAtmosphere.hideFlags = HideFlags.HideAndDontSave;
				// Like the source above, this is TONEMAP_SIZE squared by TONEMAP_SIZE, 1024 by 32:
				// 32 slices of 32 by 32 side by side, the same layout GenerateDefaultAtmosphere
				// writes.
				_interpAtmosphere = new RenderTexture(TONEMAP_SIZE * TONEMAP_SIZE, TONEMAP_SIZE, 0, RenderTextureFormat.ARGB32);
				_interpAtmosphere.hideFlags = HideFlags.HideAndDontSave;

				_initialized = true;
			}
		}

		/// <summary>
		/// Initializes content and applies initial atmosphere-settings.
		/// </summary>
		void OnEnable()
		{
			// Initialize must come first because this blit needs _interpAtmosphere. Seeding it
			// with the default look gives SetupAtmosphere a starting state to copy into
			// _sourceAtmosphere.
			this.Initialize();
			Graphics.Blit(DefaultAtmosphere, _interpAtmosphere);
			this.SetupAtmosphere();
		}

		/// <summary>
		/// Releases the hidden materials and render textures, which nothing else frees.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			Destroy(_atmosphereInterpMaterial);
			Destroy(_atmosphereApplyMaterial);
			Destroy(_sourceAtmosphere);
			Destroy(_interpAtmosphere);
		}

		/// <summary>
		/// Marks the given atmosphere as a contributor to the resulting image, reevaluating the applied
		/// texture while doing so.
		/// </summary>
		/// <param name="volume">Atmosphere-volume to enter for resulting composition.</param>
		public void EnterVolume(EclipseAtmosphereVolume volume)
		{
			// Check whether or not to process the given atmosphere-volume.
			if (volume != null)
			{
				// The list works as a stack, and the last entered volume wins. Duplicates are
				// kept, so a volume entered twice needs two exits. While the component is
				// disabled, SetupAtmosphere does nothing, so only the list changes.
				_volumes.Add(volume);
				this.SetupAtmosphere();
			}
		}

		/// <summary>
		/// Removes the given atmosphere from being composited to the resulting image,
		/// reevaluating the applied texture while doing so.
		/// </summary>
		/// <param name="volume">Atmosphere-volume to be removed from resulting composition.</param>
		public void ExitVolume(EclipseAtmosphereVolume volume)
		{
			// Check whether or not to process the given atmosphere-volume.
			if (volume != null)
			{
				// List.Remove drops only the first match and ignores volumes not in the list.
				// Leaving a lower volume keeps the top one active but still restarts the blend.
				_volumes.Remove(volume);
				this.SetupAtmosphere();
			}
		}

		/// <summary>
		/// Generates a default atmosphere-texture vector at runtime.
		/// </summary>
		/// <returns>Returns the autogenerated default atmosphere-texture vector.</returns>
		public Texture2D GenerateDefaultAtmosphere()
		{
			// Layout: x = w * 32 + v, y = u, colour (v/31, u/31, w/31). Red runs along x inside a
			// slice, green runs up y, and blue picks the slice. Example: v = 31, u = 0, w = 2
			// writes about (1, 0, 0.065) at x = 95, y = 0.
			Texture2D atmosphere = new Texture2D(TONEMAP_SIZE * TONEMAP_SIZE, TONEMAP_SIZE, TextureFormat.RGB24, false);

			// Iterate through single colours, roll over to next square, generating
			// rich identity-Lookup-Table-(ILUT)-textures.
			for (int v = 0; v < TONEMAP_SIZE; v++)
			{
				for (int u = 0; u < TONEMAP_SIZE; u++)
				{
					for (int w = 0; w < TONEMAP_SIZE; w++)
					{
						int atmosphereU = w * TONEMAP_SIZE + v;
						int atmosphereV = u;
						// Dividing by 31 rather than 32 lets the last index reach exactly 1.
						Color identity = new Color(v / (TONEMAP_SIZE - 1f), u / (TONEMAP_SIZE - 1f), w / (TONEMAP_SIZE - 1f));
						atmosphere.SetPixel(atmosphereU, atmosphereV, identity);
					}
				}
			}
			atmosphere.Apply();
			return atmosphere;
		}

		/// <summary>
		/// Sets up the atmosphere-change-sequence and its initial state, targetting the active atmosphere
		/// textures specified in the current volume to composite and render to full image-space.
		/// <para>The active volume can be determined by the top entry in the active-volumes collection.</para>
		/// </summary>
		private void SetupAtmosphere()
		{
			// Check whether or not this effect is active related to its containing base.
			if (this.enabled)
			{
				// Check whether or not to pull attributes from the top atmosphere-volume.
				if (_volumes.Count > 0)
				{
					EclipseAtmosphereVolume currentVolume = _volumes[_volumes.Count - 1];
					this._targetAtmosphere = currentVolume.Atmosphere;
					this._interpolationDelay = currentVolume.InterpolationDelay;
				}
				// Set default properties otherwise.
				else
				{
					// _interpolationDelay is left as it was, so leaving every volume blends back
					// to the default over the last volume's delay.
					this._targetAtmosphere = DefaultAtmosphere;
				}

				// Push resulting textures to the combined crossfade-composition to be interpolated
				// during the rendering-process.
				this._atmosphereInterpMaterial.mainTexture = this._sourceAtmosphere;
				// The crossfade runs from _sourceAtmosphere to the target. _sourceAtmosphere is
				// refilled just below, so the new blend starts from its current content.
				this._atmosphereInterpMaterial.SetTexture("_NextTex", this._targetAtmosphere);
				// Set up composition-timer.
				this._interpolationStartTime = Time.time;
				this._interpolationEndTime = _interpolationStartTime + _interpolationDelay;

				// Copying the current blended result into the source makes a new blend start from
				// what is on screen now, even when it interrupts a blend in progress.
				Graphics.Blit(this._interpAtmosphere, this._sourceAtmosphere);
			}
		}

		// INHERITED-MEMBERS =============================================================================

		/// <summary>
		/// Processes the source-image by compositing atmosphere-volumes and applying a tonemapping-image
		/// onto it.
		/// <para>Code Segment:&lt;First&gt;Processes interpolated result and internally stores source-values
		/// to destination.&lt;Second&gt;Projects tonemapping-results onto processed source and renders output
		/// in resulting destination.</para>
		/// </summary>
		/// <param name="source">The original source to be specified as a rendertexture.</param>
		/// <param name="destination">The target-destination to result into as a rendertexture.</param>
		/// <returns>Returns true if the effect has been applied, false otherwise.</returns>
		public override bool Apply(RenderTexture source, RenderTexture destination)
		{
			// Calculate interpolation-step.
			float alpha = 1f;
			// With a delay of 0 the end time equals the start time, so this branch is skipped and
			// alpha stays 1, and the division never sees zero. Example: start 10 and delay 2 give
			// alpha 0.5 at time 11.
			if (Time.time < this._interpolationEndTime)
			{
				alpha = (Time.time - this._interpolationStartTime) / this._interpolationDelay;
			}
			// Update base-texture transition settings with calculated interpolation-step.
			this._atmosphereInterpMaterial.SetFloat("_NextAlpha", alpha);
			
			// First: Process interpolated result and internally store source-values to destination.
			Graphics.Blit(this._sourceAtmosphere, this._interpAtmosphere, this._atmosphereInterpMaterial);
			
			// Prepare final tonemapping-results and pass image-source along in order to blit it
			// to the resulting destination.
			this._atmosphereApplyMaterial.SetTexture("_ToneMap", this._interpAtmosphere);

			// Second: Project tonemapping-results onto processed source and render output in resulting destination.
			Graphics.Blit(source, destination, this._atmosphereApplyMaterial);
			// This always reports applied; the lookup blend is rerun every frame, even after alpha
			// reaches 1.
			return true;
		}
	}
}
