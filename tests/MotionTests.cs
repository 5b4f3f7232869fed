/*
 * Drives motion components: a diver's depth and creature bands, two robot walkers, the life-size
 * toggle, touch-dragged spinners, and a scrolling texture with an orbiting fish. Robot builds a
 * shared rig, and LifeSize puts a robot under a life-size controller, which SettingsTests reuses.
 * Fields are set through dynamic so one set-up serves types that share member names; a missing
 * member fails only at run time.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MotionTests : PlayerTest
	{
		// A robot (walkController or walkControllerMec) with its model as first child, a joystick and a main camera looking along x.
		static dynamic Robot(Type type)
		{
			var camera = new GameObject("Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			// Turning the camera 90 degrees about y makes its forward +x, so pushing the stick up
			// should walk the robot along x. The half-second walk clip can finish and replay
			// within a test.
			camera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			new GameObject("Joystick").AddComponent<NGUIJoystick>();
			var robot = new GameObject("Robot");
			robot.transform.position = new Vector3(0, 1, 0);
			new GameObject("Model").transform.parent = robot.transform;
			robot.transform.GetChild(0).gameObject.AddComponent<Animation>();
			dynamic walk = robot.AddComponent(type);
			walk.genericRoboticSound = robot.AddComponent<AudioSource>();
			walk.walkSound = robot.AddComponent<AudioSource>();
			walk.walkSound.clip = new AudioClip { length = 0.5f };
			return walk;
		}

		internal static dynamic LifeSize(Type type)
		{
			dynamic size = null;
			Player.Build(() =>
			{
				size = new GameObject("LifeSize").AddComponent(type);
				size.robotController = ((Component)Robot(typeof(walkController))).gameObject;
				size.currentObject = new GameObject("Model");
				size.plusButton = new GameObject("Plus");
				size.minusButton = new GameObject("Minus");
				// Plus is ten times minus. The life-size test expects the scale to head toward 10
				// and then back to about 1.
				size.plus = new Vector3(10, 10, 10);
				size.minus = Vector3.one;
				size.speed = 5;
			});
			return size;
		}

		[Fact]
		public void The_dive_moves_with_the_stick_and_shows_the_creature_bands()
		{
			depthController dive = null;
			Player.Build(() =>
			{
				dive = new GameObject("Diver").AddComponent<depthController>();
				dive.leftJoystick = new GameObject("Joystick").AddComponent<NGUIJoystick>();
				dive.bottomLimit = -500;
				dive.depthOMeter = new GameObject("Meter").AddComponent<TextMesh>();
				dive.Light = new[] { new GameObject("Light").AddComponent<Light>(), new GameObject("Light2").AddComponent<Light>() };
				dive.pin = new GameObject("Pin").AddComponent<UISprite>();
				dive.foundSound = new GameObject("Found").AddComponent<AudioSource>();
				dive.foundSound.clip = new AudioClip { length = 1 };
				dive.sonar = new GameObject("Sonar");
				dive.names = new GameObject("Names").AddComponent<UITexture>();
				dive.namesAlpha = dive.names.gameObject.AddComponent<TweenAlpha>();
				dive.namesAlpha.enabled = false;
			});
			// The language is set after Build, so the creature names are expected to use it when
			// they are read during stepping.
			Application.systemLanguage = SystemLanguage.French;
			dive.leftJoystick.position = new Vector2(0, -1);
			Player.Step();
			// One step with the stick down expects a depth of -0.3 and light and ambient levels
			// just under 1.
			Assert.Equal(-0.3f, dive.depth, 4);
			Assert.Equal(0.996f, dive.Light[1].intensity, 4);
			Assert.Equal(0.999f, RenderSettings.ambientIntensity, 4);
			Player.Step(125);
			// After 125 more steps the diver is inside a creature band: the pin is red, the sonar
			// and name fade are on, the French shark name shows and the found sound has played
			// once.
			Assert.Equal(-12.8f, dive.transform.position.y, 3);
			Assert.Equal("26", dive.depthOMeter.text);
			Assert.Equal(Color.red, dive.pin.color);
			Assert.True(dive.sonar.activeSelf && dive.namesAlpha.enabled);
			Assert.Equal("GreatWhiteShark_French", dive.names.mainTexture.name);
			Assert.Equal(1, dive.foundSound.plays);
			// Sixty steps later the diver has left the band, so the pin, sonar and texture are
			// reset.
			Player.Step(60);
			Assert.Equal(Color.black, dive.pin.color);
			Assert.False(dive.sonar.activeSelf);
			Assert.Null(dive.names.mainTexture);
			Player.Step(70);
			// The whale shark band shows the English name even though the language is French.
			Assert.Equal("WhaleShark_English", dive.names.mainTexture.name);
			// Depth is set directly to reach deep values without stepping through the bands. From
			// -499.9, two steps are expected to go past bottomLimit to -500.5.
			dive.depth = -80;
			Player.Step(2);
			Assert.Equal(-80.7f, dive.depth, 3);
			dive.depth = -499.9f;
			Player.Step(2);
			Assert.Equal(-500.5f, dive.depth, 3);
		}

		[Fact]
		public void The_robot_walks_toward_the_stick_then_plays_an_animation()
		{
			walkController walk = null;
			Player.Build(() => walk = Robot(typeof(walkController)));
			Animation animation = walk.gameObject.GetComponentInChildren<Animation>();
			// With the stick up and the camera facing +x, after 60 steps the robot is expected
			// between x 1 and 3, near z 0, lowered from y 1 to 0, and facing +x.
			Find<NGUIJoystick>("Joystick").position = new Vector2(0, 1);
			Player.Step(60);
			Assert.InRange(walk.transform.position.x, 1f, 3f);
			Assert.InRange(walk.transform.position.z, -0.3f, 0.3f);
			Assert.Equal(0, walk.transform.position.y);
			AssertNear(new Vector3(1, 0, 0), walk.transform.rotation * Vector3.forward);
			Assert.True(animation.IsPlaying("walk"));
			// The walk animation speed follows the controller's velocity magnitude divided by 1.5.
			Assert.Equal(walk.GetComponent<CharacterController>().velocity.magnitude / 1.5f, animation["walk"].speed, 3);
			Assert.True(walk.walkSound.plays > 1);
			Find<NGUIJoystick>("Joystick").position = Vector2.zero;
			Player.Step(60);
			Assert.True(animation.IsPlaying("idle"));
			walk.OnPlayAnimation("wave");
			Assert.True(animation.IsPlaying("wave"));
			Assert.Equal(0.8f, animation["wave"].speed);
			// While the wave plays the robot stops walking. Within 140 steps walking resumes, and
			// the robotic sound has played twice by then.
			Player.Step(120);
			Assert.False(walk.isWalking);
			Player.Step(20);
			Assert.True(walk.isWalking);
			Assert.Equal(2, walk.genericRoboticSound.plays);
		}

		[Fact]
		public void The_animator_robot_gets_the_stick_and_holds_the_animation_bool()
		{
			walkControllerMec walk = null;
			Player.Build(() =>
			{
				walk = Robot(typeof(walkControllerMec));
				walk.animationController = walk.gameObject.AddComponent<Animator>();
			});
			Find<NGUIJoystick>("Joystick").position = new Vector2(0.3f, 0.8f);
			Player.Step(30);
			Assert.True(walk.transform.position.x > 0.3f);
			// The stick's x goes unchanged to the Speed float and its y to Direction. The Jump
			// bool is cleared within 140 steps.
			Assert.Equal(0.3f, walk.animationController.GetFloat("Speed"));
			Assert.Equal(0.8f, walk.animationController.GetFloat("Direction"));
			walk.OnPlayAnimation("Jump");
			Assert.True(walk.animationController.GetBool("Jump"));
			Player.Step(140);
			Assert.False(walk.animationController.GetBool("Jump"));
			Assert.True(walk.isWalking);
		}

		[Theory]
		[InlineData(typeof(lifeSizeController))]
		[InlineData(typeof(lifeSizeController_Magazine))]
		public void Life_size_toggles_the_scale_the_buttons_and_the_walk_settings(Type type)
		{
			dynamic size = LifeSize(type);
			walkController walk = ((GameObject)size.robotController).GetComponent<walkController>();
			Transform model = ((GameObject)size.currentObject).transform;
			Player.Step();
			// The first OnSize multiplies walk speed and speed division by 10, tweens the model
			// toward plus and swaps which button shows. The second OnSize restores the speed and
			// shrinks the model back toward minus.
			size.OnSize();
			Assert.Equal(size.walkSpeed * 10, walk.speed);
			Assert.Equal(size.speedDivision * 10, walk.speedDivision);
			Player.Step(20);
			Assert.InRange(model.localScale.x, 5f, 10f);
			Assert.False(((GameObject)size.plusButton).activeSelf);
			Assert.True(((GameObject)size.minusButton).activeSelf);
			size.OnSize();
			Assert.Equal(size.walkSpeed, walk.speed);
			Player.Step(60);
			Assert.InRange(model.localScale.x, 1f, 1.1f);
			Assert.True(((GameObject)size.plusButton).activeSelf);
		}

		[Theory]
		[InlineData(typeof(DraggableObjectSpinner), false)]
		[InlineData(typeof(DraggableObjectSpinnerYlocked), true)]
		public void A_touch_on_the_object_drags_it_then_it_spins_down(Type type, bool yLocked)
		{
			GameObject ball = null;
			Player.Build(() =>
			{
				var camera = new GameObject("Camera") { tag = "MainCamera" };
				camera.AddComponent<Camera>();
				camera.transform.position = new Vector3(0, 0, -10);
				ball = new GameObject("Ball");
				ball.AddComponent<Collider>();
				ball.AddComponent(type);
			});
			// The first touch is expected to land on the ball's collider, ten units in front of
			// the camera, and each drag step turns the ball.
			Touch(TouchPhase.Began, 640, 360);
			Touch(TouchPhase.Moved, 620, 350);
			Touch(TouchPhase.Moved, 600, 340);
			Assert.NotEqual(Vector3.forward, ball.transform.rotation * Vector3.forward);
			Touch(TouchPhase.Ended, 600, 340);
			// With the touches cleared, the ball keeps spinning on its own. The y-locked type
			// keeps the height of its up vector within 1e-4.
			Input.touches = new Touch[0];
			Vector3 up = ball.transform.rotation * Vector3.up, forward = ball.transform.rotation * Vector3.forward;
			Player.Step(5);
			Assert.NotEqual(forward, ball.transform.rotation * Vector3.forward);
			Assert.Equal(yLocked, Math.Abs(up.y - (ball.transform.rotation * Vector3.up).y) < 1e-4f);
			// After 150 more steps the spin has died out: two samples taken 5 steps apart match
			// within 1e-3.
			Player.Step(150);
			forward = ball.transform.rotation * Vector3.forward;
			Player.Step(5);
			AssertNear(forward, ball.transform.rotation * Vector3.forward);
		}

		/// <summary>
		/// Every touch carries the same drag of (-20, -10) whatever its position, and each is
		/// followed by one step.
		/// </summary>
		static void Touch(TouchPhase phase, float x, float y)
		{
			Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(-20, -10) } };
			Player.Step();
		}

		[Fact]
		public void Plankton_scrolls_and_the_fish_orbits()
		{
			Renderer plankton = null;
			GameObject fish = null;
			Player.Build(() =>
			{
				plankton = new GameObject("Plankton").AddComponent<Renderer>();
				var scroll = plankton.gameObject.AddComponent<plankton>();
				scroll.speedX = 0.1f;
				scroll.speedY = 0.2f;
				fish = new GameObject("Fish");
				fish.transform.position = new Vector3(1, 0, 0);
				fish.AddComponent<rotateAround>().speed = 90;
			});
			// Both expectations equal one second at the given rates: texture offsets of 0.1 and
			// 0.2, and a 90-degree turn about y that takes the fish from (1, 0, 0) to (0, 0, -1).
			Player.Step(60);
			AssertNear(new Vector3(0.1f, 0.2f, 0), plankton.material.mainTextureOffset);
			AssertNear(new Vector3(0, 0, -1), fish.transform.position);
		}
	}
}
