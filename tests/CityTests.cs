using System.Collections;
using UnityEngine;
using Xunit;
using static SceneObjects;

public class CityTests : SceneTest
{
	[Fact]
	public void AgentActivatorEnablesAgentsWithinTheZoomedRadius()
	{
		GameObject cam = Obj("camera", null, 0, 50, 0);
		cam.tag = "MainCamera";
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<Camera>();
		AgentActivator activator = cam.AddComponent<AgentActivator>();
		CameraZoom zoom = cam.AddComponent<CameraZoom>();
		// Ground distances from the point below the camera, the origin, are near 30, close 20 and
		// far 150. Near must fall inside the starting radius and far outside it.
		GameObject near = Obj("near", null, 30, 0, 0), far = Obj("far", null, 0, 0, 150), close = Obj("close", null, 20, 0, 0);
		foreach (GameObject agent in new[] { near, far, close })
		{
			agent.AddComponent<Movement>();
			agent.AddComponent<TrafficAgent>();
		}
		Animator animator = near.AddComponent<Animator>();
		Host.Load(cam, near, far, close);
		Host.Run(0.1f);

		Assert.True(near.GetComponent<Movement>().enabled && near.GetComponent<TrafficAgent>().enabled && animator.enabled);
		Assert.False(far.GetComponent<Movement>().enabled || far.GetComponent<TrafficAgent>().enabled);
		// Only enabled agents move forward: 5 units per second.
		float z = near.transform.position.z;
		Host.Step(0.2f);
		Near(z + 1f, near.transform.position.z);
		Assert.Equal(new Vector3(0, 0, 150), far.transform.position);

		// Zoom 0.9 would leave 10, but the radius stays at a quarter: 25.
		zoom.zoom = 0.9f;
		Host.Run(0.1f);
		// With a radius of 25, near at 30 is switched off along with its Animator, while close at
		// 20 stays on.
		Assert.False(near.GetComponent<Movement>().enabled || animator.enabled);
		Assert.True(close.GetComponent<Movement>().enabled);

		Object.Destroy(close);
		Host.Run(0.1f);
		// Destroying close leaves near and far, so the activator's list is expected to drop the
		// destroyed agent rather than keep all three.
		Assert.Equal(2, Field<IList>(activator, "m_agents").Count);

		cam.SendMessage("OnDrawGizmosSelected");
		// The gizmo is expected as a blue circle of radius 25, centred at the origin straight
		// below the camera at (0, 50, 0).
		Assert.Equal(Color.blue, Gizmos.color);
		Near(25f, Gizmos.lastRadius);
		Near(0f, Vector3.Distance(Vector3.zero, Gizmos.lastCenter));
	}

	[Fact]
	public void KeyboardCameraMovesAlongMinusZWithClampedInput()
	{
		GameObject cam = Obj("camera", null, 0, 10, 0);
		KeyboardCamera keyboard = cam.AddComponent<KeyboardCamera>();
		keyboard.range = 5f;
		GameObject touch = Obj("touch");
		touch.AddComponent<EasyTouch>();
		Host.Load(cam, touch);

		Host.SetAxis("Vertical", 1f);
		Host.Run(3f, 0.1f);
		Near(-5f, cam.transform.position.z);

		cam.SendMessage("SetInputEnabled", false);
		Host.SetAxis("Vertical", -1f);
		Host.Run(1f, 0.1f);
		Near(-5f, cam.transform.position.z);

		cam.SendMessage("SetInputEnabled", true);
		Host.SetAxis("Vertical", 0f);
		// The later -2.7 is measured from z 0, so Reset is expected to bring the camera back from
		// -5 first.
		cam.SendMessage("Reset");
		keyboard.StartUIinputForward();
		Host.Run(0.4f, 0.1f);
		keyboard.StopUIinputForward();
		Host.SetAxis("Mouse ScrollWheel", 1f);
		Host.Step(0.1f);
		Host.SetAxis("Mouse ScrollWheel", 0f);
		Host.SetTouches(new Vector2(0, 0), new Vector2(10, 0));
		Host.Step(0.1f);
		Host.SetTouches(new Vector2(0, 0), new Vector2(20, 0));
		Host.Step(0.1f);
		Host.SetTouches();
		Host.Run(3f, 0.1f);
		// 4 presses of 0.5, a scroll of 0.5 and a pinch out of 0.2.
		Near(-2.7f, cam.transform.position.z);
		Near(10f, cam.transform.position.y);

		keyboard.OnHover();
		Assert.True(keyboard.isHover);
		keyboard.OnOut();
		Assert.False(keyboard.isHover);
	}

	[Fact]
	public void AnimatedProjectorPlaysFramesForwardThenBackward()
	{
		GameObject go = Obj("projector");
		Projector projector = go.AddComponent<Projector>();
		projector.material = new Material(Shader.Find("Projector/Multiply"));
		AnimatedProjector animated = go.AddComponent<AnimatedProjector>();
		animated.fps = 10;
		animated.frames = new[] { new Texture2D(1, 1, TextureFormat.RGB24, false), new Texture2D(1, 1, TextureFormat.RGB24, false), new Texture2D(1, 1, TextureFormat.RGB24, false) };
		Host.Load(go);

		// At 10 fps each 0.1-second step advances one frame. At each end the same frame shows
		// twice before the direction turns.
		int[] expected = { 0, 1, 2, 2, 1, 0, 0, 1 };
		foreach (int frame in expected)
		{
			Host.Step(0.1f);
			Assert.Same(animated.frames[frame], projector.material.GetTexture("_ShadowTex"));
		}
	}

	[Fact]
	public void GetBuildVersionWritesTheVersionLabel()
	{
		GameObject go = Obj("version");
		UILabel label = go.AddComponent<UILabel>();
		go.AddComponent<GetBuildVersion>();
		Host.Load(go);
		Assert.Equal("v-1", label.text);
	}

	[Fact]
	public void SurroundCloudsFollowThePlayerAtTheirOwnHeight()
	{
		GameObject player = Obj("player", null, 10, 0, 20);
		player.tag = "Player";
		GameObject clouds = Obj("clouds", null, 0, 50, 0);
		clouds.AddComponent<SurroundClouds>();
		Host.Load(player, clouds);
		// The first step runs before the player moves, so the second shows the clouds following a
		// change. They take x and z from the player but keep their own y of 50 rather than the
		// player's 3.
		Host.Step(0.1f);
		player.transform.position = new Vector3(-5, 3, 7);
		Host.Step(0.1f);
		Assert.Equal(new Vector3(-5, 50, 7), clouds.transform.position);
	}

	[Fact]
	public void MinifigAccessoryAttachesToTheBoneOfItsType()
	{
		GameObject fig = Obj("fig");
		Animator animator = fig.AddComponent<Animator>();
		GameObject spine = Obj("Spine", fig, 0, 1, 0);
		GameObject head = Obj("Head", spine, 0, 2, 0);
		GameObject hat = Obj("hat", null, 5, 5, 5);
		hat.transform.localScale = new Vector3(2, 2, 2);
		MinifigAccessory accessory = hat.AddComponent<MinifigAccessory>();
		Host.Load(fig, hat);

		accessory.SetTypeFromString("head");
		accessory.Attach(animator);
		Assert.Same(head.transform, hat.transform.parent);
		// Spine sits 1 above fig and Head 2 above Spine, so the hat lands at world (0, 3, 0), and
		// its scale of 2 is reset to 1.
		Assert.Equal(head.transform.position, hat.transform.position);
		Assert.Equal(Vector3.one, hat.transform.localScale);

		// The rig has no foot bone, so the accessory goes to the scene root.
		accessory.SetTypeFromString("LEFTFOOT");
		Assert.Equal(AccessoryType.LeftFoot, accessory.type);
		accessory.Attach(animator);
		Assert.Null(hat.transform.parent);
		Assert.Equal(Vector3.zero, hat.transform.position);
	}

	[Fact]
	public void MinifigFaceShiftsTheOriginalUVsByTheAtlasCell()
	{
		GameObject head = Obj("head");
		Mesh asset = new Mesh { uv = new[] { new Vector2(0, 0), new Vector2(0.125f, 0.125f) } };
		head.AddComponent<MeshFilter>().sharedMesh = asset;
		MinifigFace face = head.AddComponent<MinifigFace>();
		face.expression = MinifigFacialExpression.Pilot_Panic;
		Host.Load(head);
		Host.Step(0.1f);

		// Pilot_Panic is cell (2, 2).
		Vector2[] uv = head.GetComponent<MeshFilter>().mesh.uv;
		// Cells are 0.125 wide, so cell (2, 2) shifts u by +0.25 and v by -0.25. (0.125, 0.125)
		// becomes (0.375, -0.125).
		Assert.Equal(new Vector2(0.25f, -0.25f), uv[0]);
		Assert.Equal(new Vector2(0.375f, -0.125f), uv[1]);
		Assert.Equal(new Vector2(0, 0), asset.uv[0]);

		head.SendMessage("SetExpression", MinifigFacialExpression.FireFighterChief_Neutral);
		Assert.Equal(MinifigFacialExpression.FireFighterChief_Neutral, face.expression);
		// A first UV of (0, 0) becomes (0.125, 0), one cell in u and none in v. The shift is
		// applied to the original UVs, not on top of the earlier (0.25, -0.25).
		Assert.Equal(new Vector2(0.125f, 0), head.GetComponent<MeshFilter>().mesh.uv[0]);
	}
}
