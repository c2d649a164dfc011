/*
 * Tests for camera image effects. Each test builds a camera whose 4×4 render target holds one red
 * pixel, adds an effect, loads it through Host and steps frames, then reads private fields and
 * material properties by reflection. The theory runs once per effect type. It checks that the
 * effect's material uses the shader from ShaderProvider and hides from saving. It checks that the
 * material picks up first the serialized value and then a later public field value on render, that
 * the red pixel survives each render, and that the material dies with the camera.
 */
using System;
using System.Reflection;
using Eclipse;
using UnityEngine;
using Xunit;
using static SceneObjects;

public class EclipseTests : SceneTest
{
	/// <summary>
	/// The probe colour: if it still reads back after a render, the effect passed the image on
	/// unchanged at that pixel.
	/// </summary>
	static readonly Color Red = new Color(1, 0, 0);

	// A camera object with a 4×4 target holding one red pixel, and the effect.
	static T Effect<T>(out Camera cam, Type type = null) where T : Component
	{
		GameObject go = Obj("camera");
		cam = go.AddComponent<Camera>();
		cam.targetTexture = new RenderTexture(4, 4, 0);
		cam.targetTexture.SetPixel(1, 2, Red);
		// When type is null the component added is T; otherwise the runtime type is added and cast
		// to T, so the theory can pass any effect as CameraEffectBase.
		return (T)go.AddComponent(type ?? typeof(T));
	}

	/// <summary>
	/// Columns are the effect type, its private serialized field, the public base field, the
	/// private material field, the shader property and the shader expected from ShaderProvider.
	/// </summary>
	[Theory]
	[InlineData(typeof(EclipseAmbientObscurance), "_intensity", "intensity", "aoMaterial", "_Intensity", EclipseShader.ScreenSpaceAmbientObscurance)]
	[InlineData(typeof(EclipseAntialiasing), "_edgeSharpness", "edgeSharpness", "materialFXAAIII", "_EdgeSharpness", EclipseShader.FXAA3Console)]
	[InlineData(typeof(EclipseBloom), "_threshold", "bloomThreshhold", "brightPassFilterMaterial", "_Threshhold", EclipseShader.BrightPassFilter)]
	[InlineData(typeof(EclipseChromaticAberration), "_intensity", "chromaticAberration", "chromAberrationMaterial", "_ChromaticAberration", EclipseShader.ChromaticAberration)]
	[InlineData(typeof(EclipseDepthOfField), "_bokehTexture", "bokehTexture", "bokehMaterial", "_BokehTex", EclipseShader.DepthOfFieldBokeh)]
	[InlineData(typeof(EclipseFisheye), "_strengthX", "strengthX", "fisheyeMaterial", "_StrengthX", EclipseShader.FisheyeShader)]
	public void EffectTakesProvidedShaderPushesSettingsAndPassesTheImageOn(Type type, string own, string inBase, string material, string property, EclipseShader shader)
	{
		Camera cam;
		CameraEffectBase effect = Effect<CameraEffectBase>(out cam, type);
		// Only the depth-of-field row carries a texture, so the row is recognised by its property
		// name.
		bool texture = property == "_BokehTex";
		// Each call returns a new 1×1 texture for the texture row, or the boxed float otherwise,
		// so serialized and later are distinct values either way.
		Func<float, object> value = v => texture ? new Texture2D(1, 1, TextureFormat.RGB24, false) : (object)v;
		object serialized = value(1.5f), later = value(2.5f);
		// The private field is written before Host.Load, so the first render shows whether a value
		// set before Start reaches the material.
		type.GetField(own, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(effect, serialized);
		Host.Load(cam.gameObject);
		Host.Step(0.1f);

		Material m = Field<Material>(effect, material);
		Assert.Same(ShaderProvider.Instance[shader], m.shader);
		Assert.Equal(HideFlags.HideAndDontSave, m.hideFlags);
		// The first pass checks the serialized value. It then sets the public field to later, so
		// the second pass checks that the change is pushed on the next render.
		foreach (object v in new[] { serialized, later })
		{
			cam.Render();
			Assert.Equal(v, texture ? m.GetTexture(property) : (object)m.GetFloat(property));
			Assert.Equal(Red, cam.targetTexture.GetPixel(1, 2));
			type.GetField(inBase).SetValue(effect, later);
		}
		UnityEngine.Object.Destroy(cam.gameObject);
		// Unity's overloaded == reports a destroyed object as null even though the C# reference is
		// still held.
		Assert.True(m == null);
	}

	[Fact]
	public void SettersClampAndForwardOnlyChanges()
	{
		Camera cam;
		EclipseAmbientObscurance ao = Effect<EclipseAmbientObscurance>(out cam);
		ao.Intensity = 9f;
		ao.Radius = 0f;
		ao.BlurFilterDistance = -1f;
		ao.BlurIterations = 7;
		ao.Downsample = -2;
		// Traced clamps: 9→3, 0→0.1, -1→0, 7→3, -2→0. The fields and the properties both hold the
		// clamped values.
		Assert.Equal((3f, 0.1f, 0f, 3, 0), (ao.intensity, ao.radius, ao.blurFilterDistance, ao.blurIterations, ao.downsample));
		Assert.Equal((3f, 0.1f, 0f, 3, 0), (ao.Intensity, ao.Radius, ao.BlurFilterDistance, ao.BlurIterations, ao.Downsample));
		// Clamped to what it already holds: nothing is forwarded.
		ao.intensity = 1f;
		ao.Intensity = 5f;
		Assert.Equal(1f, ao.intensity);

		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Custom, ao.Quality);
		// Each preset fixes iterations and downsample, e.g. Low gives 0 iterations at downsample
		// 1.
		foreach (var (preset, iterations, downsample) in new[] { (EclipseAmbientObscurance.QualityPreset.Low, 0, 1), (EclipseAmbientObscurance.QualityPreset.Medium, 1, 0), (EclipseAmbientObscurance.QualityPreset.High, 3, 0) })
		{
			ao.Quality = preset;
			Assert.Equal((preset, iterations, downsample, iterations, downsample), (ao.Quality, ao.BlurIterations, ao.Downsample, ao.blurIterations, ao.downsample));
		}
		// Moving downsample off High's pair (3, 0) makes Quality report Custom again.
		ao.Downsample = 1;
		Assert.Equal(EclipseAmbientObscurance.QualityPreset.Custom, ao.Quality);

		EclipseBloom bloom = Effect<EclipseBloom>(out cam);
		bloom.Threshold = -1f;
		bloom.BlurIterations = 0;
		bloom.SampleDistance = 20f;
		bloom.Intensity = 0.7f;
		// Traced clamps: threshold -1→-0.05, iterations 0→1, distance 20→10. Intensity 0.7 is in
		// range and is kept.
		Assert.Equal((-0.05f, 1, 10f, 0.7f), (bloom.bloomThreshhold, bloom.bloomBlurIterations, bloom.sepBlurSpread, bloom.bloomIntensity));
		bloom.bloomIntensity = 0f;
		bloom.Intensity = 0.7f;
		Assert.Equal(0f, bloom.bloomIntensity);

		EclipseFisheye fisheye = Effect<EclipseFisheye>(out cam);
		// One Strength value sets both axes and both backing fields.
		fisheye.Strength = 0.8f;
		Assert.Equal((0.8f, 0.8f, 0.8f, 0.8f), (fisheye.StrengthX, fisheye.StrengthY, fisheye.strengthX, fisheye.strengthY));
		// A shader set before Start is kept.
		Shader own = Shader.Find("Custom/Fisheye");
		fisheye.FishEyeShader = own;
		Host.Load(cam.gameObject);
		Host.Step(0.1f);
		Assert.Same(own, fisheye.fisheyeMaterial.shader);
	}

	[Fact]
	public void DepthOfFieldFollowsTheOpticalLimitsEveryFrame()
	{
		Camera cam;
		EclipseDepthOfField dof = Effect<EclipseDepthOfField>(out cam);
		Host.Load(cam.gameObject);
		Host.Step(0.1f);
		Assert.Equal(Dof34QualitySetting.BackgroundAndForeground, dof.quality);
		Near(5049.5f, dof.focalPoint, 0.1f);
		Near(999.8f, dof.focalSize, 0.1f);

		// Changing the f-number alone moves the focal values on the next step, with no call on the
		// effect.
		cam.GetComponent<EclipseOpticalSystem>().FNumber = 4f;
		Host.Step(0.1f);
		Near(5204.0f, dof.focalPoint, 0.1f);
		Near(2060.8f, dof.focalSize, 0.1f);

		// Focused beyond the hyperfocal distance (25050 here): sharp out to infinity.
		cam.GetComponent<EclipseOpticalSystem>().FocusDistance = 60000f;
		Host.Step(0.1f);
		// float.MaxValue is the focal size used for sharpness out to infinity.
		Assert.Equal(float.MaxValue, dof.focalSize);
	}

	[Fact]
	public void ChromaticAberrationDrivesOnlyTheAberration()
	{
		Camera cam;
		EclipseChromaticAberration ca = Effect<EclipseChromaticAberration>(out cam);
		ca.intensity = ca.blur = ca.blurDistance = ca.chromaticAberration = 1f;
		Host.Load(cam.gameObject);
		Host.Step(0.1f);
		// After Start only the aberration keeps a value, 0.2; the other three fields are zeroed.
		Assert.Equal((0f, 0f, 0f, 0.2f), (ca.intensity, ca.blur, ca.blurDistance, ca.chromaticAberration));
		ca.Intensity = 0.6f;
		// The Intensity setter writes chromaticAberration and leaves the other three fields at
		// zero.
		Assert.Equal((0f, 0f, 0f, 0.6f), (ca.intensity, ca.blur, ca.blurDistance, ca.chromaticAberration));
	}

	[Fact]
	public void AtmosphereViewerBlendsToTheLastVolumeEnteredAndBack()
	{
		Camera cam;
		EclipseAtmosphereViewer viewer = Effect<EclipseAtmosphereViewer>(out cam);
		// The kinematic Rigidbody on the camera lets its collider raise trigger contacts with the
		// volumes without physics moving it.
		cam.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		cam.gameObject.AddComponent<Collider>();
		EclipseAtmosphereVolume[] volumes = new EclipseAtmosphereVolume[2];
		for (int i = 0; i < 2; i++)
		{
			volumes[i] = Obj("volume", null, 10 + 4 * i).AddComponent<EclipseAtmosphereVolume>();
			volumes[i].Atmosphere = new Texture2D(1024, 32, TextureFormat.RGB24, false);
			volumes[i].InterpolationDelay = 1f;
			volumes[i].gameObject.AddComponent<Collider>().isTrigger = true;
			// Radii 5 and 1, so at x 13.5 the camera is inside the small second volume, the last
			// one entered.
			volumes[i].GetComponent<Collider>().radius = 5f - 4 * i;
		}
		Host.Load(cam.gameObject, volumes[0].gameObject, volumes[1].gameObject);

		// x = w·32 + v, y = u, colour (v, u, w)/31: v 5, u 7, w 3.
		Texture2D table = viewer.DefaultAtmosphere;
		Assert.Equal((1024, 32), (table.width, table.height));
		// With v 5 and w 3, x is 3·32 + 5 = 101.
		Assert.Equal(new Color(5 / 31f, 7 / 31f, 3 / 31f), table.GetPixel(101, 7));

		Material blend = Field<Material>(viewer, "_atmosphereInterpMaterial");
		RenderTexture onScreen = Field<RenderTexture>(viewer, "_sourceAtmosphere");
		// Two half-second steps add up to the 1 s InterpolationDelay. The blend is then expected
		// to sit halfway from the on-screen texture toward the target.
		Action<float, Texture2D> check = (x, target) =>
		{
			cam.transform.position = new Vector3(x, 0, 0);
			Host.Step(0.5f);
			Host.Step(0.5f);
			cam.Render();
			Assert.Same(onScreen, blend.mainTexture);
			Assert.Same(target, blend.GetTexture("_NextTex"));
			Near(0.5f, blend.GetFloat("_NextAlpha"));
		};
		check(10f, volumes[0].Atmosphere);
		// After the first blend, the on-screen texture still matches the default table at the
		// probe pixel.
		Assert.Equal(table.GetPixel(101, 7), onScreen.GetPixel(101, 7));
		check(13.5f, volumes[1].Atmosphere);
		// At x -20 the camera is outside both volumes, so the blend goes back to the default
		// table.
		check(-20f, table);
		UnityEngine.Object.Destroy(cam.gameObject);
		Assert.True(blend == null && onScreen == null);
	}
}
