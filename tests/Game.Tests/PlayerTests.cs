/*
 * Runs xUnit scenarios for the two players, Mindy and Toby, and for the level objects they touch,
 * ride, push and break. Each test first sets up the main camera. It then builds a small scene from
 * boxes, empty marker objects and components whose fields are wired by hand. It drives simulated
 * input through Engine frames and asserts positions, velocities, tags and animator values. Helpers
 * such as Mushroom, Basket, Lift, Crate and NewBubble assemble the bigger pieces, while Press and
 * Until wrap the hold-release and frame-stepping patterns. Balloon.balloonLimitMet is a static
 * flag that these tests both read and set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	// The jobs of the players and of what they touch, ride and push
	public class PlayerTests : EngineTest
	{
		// An Object that notes its hits and uses
		class Probe : Object
		{
			/// <summary>
			/// Each call appends the actor's name. The asserts compare whole strings, so "Mindy"
			/// proves exactly one call and "MindyMindy" would mean two.
			/// </summary>
			public string hits = "", uses = "";
			public override void Damaged(string actor) => hits += actor;
			public override void Using(string actor) => uses += actor;
			public override void Destroyed() { }
		}

		/// <summary>
		/// The floor spans x -50 to 50 and its top is at y 0.5. A player of height 2 standing on it
		/// has its center at y 1.5, which is why spawns and asserts use 1.5.
		/// </summary>
		static GameObject Floor() => Box("Floor", new Vector2(0, 0), new Vector2(100, 1), tag: "Floor");

		static float X(Component c) => c.transform.position.x;
		static float Y(Component c) => c.transform.position.y;

		static void Until(Func<bool> done)
		{
			// The condition is checked before every frame, so a condition that is already true
			// runs no frame. Otherwise at most 500 frames run, and the final assert fails the test
			// if the condition never became true.
			for (int i = 0; i < 500 && !done(); i++)
				Engine.Frame();
			Assert.True(done());
		}

		static void Press(string button, int frames = 1)
		{
			// The button is held for the given number of frames. The release only shows on the
			// next frame the caller runs, so a following Hold in the same step overlaps nothing.
			Input.Hold(button);
			Engine.Frames(frames);
			Input.Release(button);
		}

		static MoveCamera Cam()
		{
			MoveCamera cam = MainCamera().gameObject.AddComponent<MoveCamera>();
			PlaylistManager p = cam.GetComponent<PlaylistManager>();
			// The same clip goes into all six playlist slots, so the playlist has a clip whichever
			// slot it uses.
			p.sound0 = p.sound1 = p.sound2 = p.sound0cave = p.sound1cave = p.sound2cave = Clip("song");
			return cam;
		}

		// Mindy at x, Toby at x2, on the floor
		static (Mindy, Toby) Players(float x, float x2)
		{
			Floor();
			return (Player<Mindy>("Mindy", new Vector2(x, 1.5f)), Player<Toby>("Toby", new Vector2(x2, 1.5f)));
		}

		[Fact]
		public void BoundKeysDriveTobyAndCamera()
		{
			// KeyNames comes from the base class. Entries 6 to 12 receive A, D, S, W, E, Q and C
			// in that order. The asserts below tie D to moving right, A to facing left, S to
			// crouching, W to jumping, E with Q to one hit plus one use, and C to the camera
			// focus.
			string[] keys = { "A", "D", "S", "W", "E", "Q", "C" };
			for (int i = 0; i < 7; i++)
				PlayerPrefs.SetString(KeyNames[i + 6], keys[i]);
			MoveCamera cam = Cam();
			(_, Toby t) = Players(-10, 0);
			Probe p = Box("Lever", new Vector2(3, 1.5f), Vector2.one, true).AddComponent<Probe>();
			Engine.Frame();
			Input.Hold(KeyCode.D);
			Engine.Frames(25);
			Input.Release(KeyCode.D);
			// Toby starts at 0, so 25 frames with D held carry him to x 3, the lever's position,
			// within two decimals.
			Assert.Equal(3f, X(t), 2);
			Input.Hold(KeyCode.E);
			Engine.Frame();
			// E is still held while Q is held for two frames, and together they leave exactly one
			// hit and one use on the lever.
			Input.Hold(KeyCode.Q);
			Engine.Frames(2);
			Assert.Equal(("Toby", "Toby"), (p.hits, p.uses));
			Input.Release(KeyCode.Q);
			Input.Hold(KeyCode.A);
			Input.Hold(KeyCode.S);
			Engine.Frame();
			Assert.True(t.GetComponent<SpriteRenderer>().flipX);
			// A crouched collider is 1 high, against the standing 2 seen in the walking test.
			Assert.Equal(1f, t.GetComponent<BoxCollider2D>().size.y);
			Input.Release(KeyCode.A);
			Input.Release(KeyCode.S);
			Input.Hold(KeyCode.W);
			Engine.Frames(5);
			Assert.True(Y(t) > 2.5f);
			Input.Hold(KeyCode.C);
			Engine.Frames(2);
			Assert.Equal("Toby", cam.focustarget);
		}

		[Fact]
		public void WalksJumpsCrouches()
		{
			MainCamera();
			Floor();
			// The ceiling spans x 1.5 to 3.5 and its underside is at y 2. A crouched collider,
			// whose top is at 0.5 + 1 = 1.5, fits under it, while a standing one with its top at
			// 2.5 does not.
			Box("Ceiling", new Vector2(2.5f, 2.5f), new Vector2(2, 1));
			Mindy m = Player<Mindy>("Mindy", new Vector2(0, 4));
			BoxCollider2D box = m.GetComponent<BoxCollider2D>();
			Engine.Frames(30);
			Assert.Equal(1.5f, Y(m), 2);
			Input.Hold("HorizontalMindy", -1);
			Engine.Frames(2);
			// Two frames of walking left move her 0.24 from 0.
			Assert.Equal(-0.24f, X(m), 3);
			Assert.True(m.GetComponent<SpriteRenderer>().flipX);
			Input.Release("HorizontalMindy");
			Press("JumpMindy", 5);
			Assert.True(Y(m) > 2.5f);
			Engine.Frames(40);
			Input.Hold("CrouchMindy");
			Input.Hold("HorizontalMindy", 1);
			Engine.Frame();
			float x = X(m);
			Engine.Frame();
			// One frame of crouch-walking moves her only 0.06.
			Assert.Equal(0.06f, X(m) - x, 3);
			Assert.Equal(new Vector2(1, 1), box.size);
			Until(() => X(m) > 2.5f);
			Input.Release("CrouchMindy");
			Input.Release("HorizontalMindy");
			Engine.Frames(3);
			// She is still under the ceiling here, so releasing crouch must leave her crouched
			// with the 1x1 collider.
			Assert.True(m.crouching);
			Assert.Equal(new Vector2(1, 1), box.size);
			Press("HorizontalMindy", 30);
			// Thirty frames of walking take her past the ceiling's right edge at 3.5, and she
			// stands again at full height.
			Assert.Equal(new Vector2(1, 2), box.size);
		}

		[Fact]
		public void NoJumpInAirAndWallStops()
		{
			MainCamera();
			Floor();
			// The wall's left face is at x 1.5. Toby resting at x 1 therefore touches it with a
			// half-width of 0.5.
			Box("Wall", new Vector2(2, 20), new Vector2(1, 40));
			Toby t = Player<Toby>("Toby", new Vector2(0, 20));
			Input.Hold("HorizontalToby", 1);
			Engine.Frames(30);
			Press("JumpToby");
			// Toby spawned at y 20 is still falling after 30 frames, and the jump press leaves his
			// downward velocity in place.
			Assert.True(t.velocity.y < 0);
			Engine.Frames(30);
			Assert.Equal((1f, 1.5f), (X(t), Y(t)));
		}

		[Fact]
		public void FloatsInABubble()
		{
			MainCamera();
			(Mindy m, Toby t) = (Player<Mindy>("Mindy", new Vector2(5, 1.5f)), Player<Toby>("Toby", new Vector2(0, 10)));
			Floor();
			// An empty child named "Bubble" is all that is attached to each player for this test.
			new GameObject("Bubble").transform.SetParent(t.transform);
			new GameObject("Bubble").transform.SetParent(m.transform);
			Engine.Frames(30);
			// After 30 frames of falling from y 10, Toby's vertical velocity is expected to be
			// exactly -3.
			Assert.Equal(-3f, t.velocity.y, 3);
			Input.Hold("JumpToby");
			Engine.Frame();
			// One frame with jump held turns the -3 fall into +2.9. After ten more frames it is
			// 1.9, a drop of 0.1 per frame on average, yet 20 frames later it is back above 2.
			Assert.Equal(2.9f, t.velocity.y, 3);
			Engine.Frames(10);
			Assert.Equal(1.9f, t.velocity.y, 3);
			Engine.Frames(20);
			Assert.True(t.velocity.y > 2);
			Input.Release("JumpToby");
			Engine.Frames(250);
			// Mindy started on the floor, and she must still be at rest at y 1.5 while Toby
			// settles to zero vertical velocity.
			Assert.Equal((0f, 0f, 1.5f), (t.velocity.y, m.velocity.y, Y(m)));
		}

		[Fact]
		public void HitsAndUsesTouchedObject()
		{
			MainCamera();
			Mindy m = Players(0, 10).Item1;
			Probe p = Box("Lever", new Vector2(0.5f, 1.5f), Vector2.one, true, "Lever").AddComponent<Probe>();
			Engine.Frame();
			// The lever at x 0.5 overlaps Mindy at x 0, so after one frame it becomes her target.
			Assert.Equal("Lever", m.objectToActivate);
			Press("ActionMindy", 3);
			Press("InteractMindy", 3);
			Assert.Equal(("Mindy", "Mindy"), (p.hits, p.uses));
			Input.Hold("HorizontalMindy", -1);
			Engine.Frames(15);
			// Fifteen frames of walking left take her off the lever, clearing the target to the
			// empty string. The next action press must then add no further hit.
			Assert.Equal("", m.objectToActivate);
			Press("ActionMindy");
			Assert.Equal("Mindy", p.hits);
		}

		[Fact]
		public void SpookyAreaPushesBack()
		{
			MainCamera();
			(Mindy m, Toby t) = Players(0, 10);
			// The area spans x -5 to 15 and so covers both Mindy at 0 and Toby at 10.
			SpookyAreaBehavior a = Box("Area", new Vector2(5, 1.5f), new Vector2(20, 4), true).AddComponent<SpookyAreaBehavior>();
			(a.isSpooky, a.timebeforePushback, a.pushbackSpeed) = (true, 0.2f, 0.5f);
			Input.Hold("CrouchToby");
			Engine.Frames(10);
			// No pushback happens within the first 10 frames. By 20 frames the upright Mindy has
			// been pushed left, while the crouching Toby stays at 10.
			Assert.Equal(0f, X(m));
			Engine.Frames(10);
			Assert.True(X(m) < -0.3f);
			Assert.Equal(10f, X(t));
			a.ToggleSpooky();
			Engine.Frame();
			float x = X(m);
			Engine.Frames(5);
			// After ToggleSpooky, Mindy's position stays fixed over the next 5 frames.
			Assert.Equal(x, X(m));
		}

		MushroomBehavior Mushroom(float x)
		{
			// The trigger area is 10 wide, so centered at x it spans x-5 to x+5. At x 3 that is -2
			// to 8.
			GameObject area = Box("Mushroom", new Vector2(x, 1.5f), new Vector2(10, 4), true);
			area.AddComponent<Mushroom>();
			GameObject cap = Box("Cap", new Vector2(x, 1.5f), Vector2.one, true);
			cap.transform.SetParent(area.transform);
			cap.AddComponent<Animator>();
			cap.AddComponent<AudioSource>();
			MushroomBehavior b = cap.AddComponent<MushroomBehavior>();
			cap.AddComponent<AudioManager>();
			(b.jumpForce, b.doubleJumpForce, b.jumpDirection) = (10, 20, Vector2.one);
			b.jumpSound = new List<AudioClip> { Clip("boing") };
			return b;
		}

		[Fact]
		public void MushroomDoubleBounce()
		{
			MainCamera();
			MushroomBehavior b = Mushroom(3);
			(_, Toby t) = Players(6, 0);
			Animator an = b.GetComponent<Animator>();
			AudioSource au = b.GetComponent<AudioSource>();
			Engine.Frames(3);
			Input.Hold("HorizontalToby", 1);
			Until(() => an.GetInteger("AnimationSwitchValue") == 1);
			// Mindy stands at 6, inside the area from -2 to 8. The bounce Toby walks into must
			// therefore use doubleJumpForce 20, both upward and for jumpDirection.x, where the
			// single-bounce test sees 10.
			Assert.Equal((20f, 20f), (t.velocity.y, t.jumpDirection.x));
			Assert.True(au.isPlaying && au.clip.name == "boing");
		}

		[Fact]
		public void CameraFollowsTogglesAndZooms()
		{
			MoveCamera c = Cam();
			(c.cameraZoomOutValue, c.cameraZoomInValue) = (9, 7);
			Camera cam = c.GetComponent<Camera>();
			// A 10-wide object tagged CameraZoomOUT sits at the origin, and Mindy at x 3 is within
			// its scale.
			new GameObject("Zoom") { tag = "CameraZoomOUT" }.transform.localScale = new Vector3(10, 1, 1);
			Players(3, 20);
			Engine.Frame();
			Assert.Equal(1f, c.transform.position.magnitude, 4);
			Engine.Frames(10);
			// Ten frames after the start, the camera sits exactly on Mindy's position of (3, 1.5),
			// with z 0.
			Assert.Equal(new Vector3(3, 1.5f, 0), c.transform.position);
			float size = cam.orthographicSize;
			// 7.5 lies between the zoom-in value of 7 and the zoom-out value of 9.
			Assert.True(size > 7.5f);
			Input.Hold("ToggleCamera");
			Engine.Frames(30);
			// Holding the toggle for 30 frames switches the focus once, to Toby at x 20. A fresh
			// two-frame press then switches it back to Mindy, so one hold counts as one toggle.
			Assert.Equal(("Toby", 20f), (c.focustarget, X(c)));
			Assert.True(cam.orthographicSize < size);
			Input.Release("ToggleCamera");
			Press("ToggleCamera", 2);
			Assert.Equal("Mindy", c.focustarget);
		}

		static Bubble NewBubble(Vector2 at)
		{
			GameObject go = new GameObject("Bubble") { tag = "Bubble" };
			go.transform.position = at;
			// The bubble is a trigger circle tagged "Bubble", with its own Animator and
			// AudioSource wired into the fields the asserts read.
			go.AddComponent<CircleCollider2D>().isTrigger = true;
			Bubble b = go.AddComponent<Bubble>();
			b.BubbleAnimator = go.AddComponent<Animator>();
			b.Audio = go.AddComponent<AudioSource>();
			(b.bubbleFloatSpeed, b.bubbleHorizontalSpeed, b.horizontalgoaltimer, b.bubbleBreakingHeight) = (0.05f, 0.01f, 1, 20);
			return b;
		}

		[Fact]
		public void PuddleBubbleTakesInMindy()
		{
			// The fixed seed makes the random parts of bubble spawning repeat from run to run,
			// including the nonzero x asserted below.
			UnityEngine.Random.InitState(2);
			MainCamera();
			// The ledge top is at y 3, so Mindy spawned at 4 comes to rest above the puddle at the
			// origin.
			Box("Ledge", new Vector2(0, 2.5f), new Vector2(4, 1), tag: "Floor");
			Mindy m = Player<Mindy>("Mindy", new Vector2(0, 4));
			Puddle p = Add<Puddle>("Puddle");
			(p.puddle, p.bubbleprefab, p.spawngoaltimer) = (p.gameObject, Engine.Prefab(NewBubble(Vector2.zero).gameObject), 0.5f);
			Engine.Frames(27);
			Bubble b = GameObject.FindGameObjectsWithTag("Bubble")[0].GetComponent<Bubble>();
			Engine.Frames(26);
			// Twenty-six frames after the first bubble appears, a second one exists. The first has
			// grown to scale 0.26 by then.
			Assert.Equal(2, GameObject.FindGameObjectsWithTag("Bubble").Length);
			Assert.Equal(0.26f, b.transform.localScale.x, 3);
			Until(() => Y(b) > 0);
			float size = b.transform.localScale.x;
			Engine.Frames(10);
			// Once the bubble rises above y 0 its scale is fixed, and ten frames later it is at y
			// 0.55.
			Assert.Equal(size, b.transform.localScale.x);
			Assert.Equal(0.55f, Y(b), 4);
			Assert.NotEqual(0f, X(b));
			Until(() => b.transform.parent != null);
			// The bubble climbs until it is parented to Mindy, and it flags that she is inside.
			Assert.True(b.transform.parent == m.transform && b.mindyIsInside);
		}

		[Fact]
		public void ButtonDropsRockAndSpawnsBoxes()
		{
			MainCamera();
			Players(0, 10);
			GameObject rock = Box("Rock", new Vector2(3, 8), Vector2.one, tag: "Rock");
			Button b = Box("Button", new Vector2(0, 1), Vector2.one, true).AddComponent<Button>();
			(b.targetOfButton, b.UnMovableMass) = (rock, 50);
			b = Box("Button", new Vector2(10, 1), Vector2.one, true).AddComponent<Button>();
			b.targetOfButton = Box("Box", new Vector2(12, 3), Vector2.one, tag: "Box");
			b.spawnTargetOfButton = Engine.Prefab(new GameObject("Crate") { tag = "Crate" });
			Engine.Frame();
			Input.Hold("InteractMindy");
			Press("InteractToby", 10);
			Rigidbody2D body = rock.GetComponent<Rigidbody2D>();
			// The dropped rock gets a body that may only fall, frozen in x and rotation and given
			// the UnMovableMass of 50.
			Assert.Equal((RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, 50f), (body.constraints, body.mass));
			Assert.True(Y(rock.transform) < 7.9f && X(rock.transform) == 3);
			Press("InteractToby");
			GameObject[] crates = GameObject.FindGameObjectsWithTag("Crate");
			// The two presses of Toby's interact leave two crates. The one checked sits at (12,
			// 8).
			Assert.Equal(2, crates.Length);
			Assert.Equal(new Vector3(12, 8, 0), crates[1].transform.position);
		}

		static GameObject At(float x, float y)
		{
			GameObject go = new GameObject("Point");
			go.transform.position = new Vector2(x, y);
			return go;
		}

		// A basket around both players, with its rope and target points
		Transfballoon Basket()
		{
			// The trigger spans x -3 to 5 and y -1 to 5, which covers both players at x 0 and 2.
			Transfballoon b = Box("Basket", new Vector2(1, 2), new Vector2(8, 6), true).AddComponent<Transfballoon>();
			b.floatPosition = At(1, 2.5f);
			b.flyPosition = At(30, 10);
			(b.rope, b.ropePulledPosition, b.ropeUnpulledPosition) = (At(1, 6), At(1, 4), At(1, 6));
			b.ropeToDestroy = At(0, 9);
			// The entrance collider starts disabled, far above, at y 20.
			b.entranceBoxCollider = Box("Entrance", new Vector2(1, 20), Vector2.one).GetComponent<BoxCollider2D>();
			(b.entranceBoxCollider.enabled, b.basketFlightSpeed) = (false, 50);
			return b;
		}

		static void Balloons(int count, int needed)
		{
			for (int i = 0; i < count; i++)
			{
				// The balloons spawn below the scene at y -8, one per x step, with no gravity and
				// rising at 10 units per second.
				GameObject go = Box("Balloon", new Vector2(i, -8), Vector2.one, true, "Airballoon");
				go.AddComponent<Balloon>().balloonsNeeded = needed;
				Rigidbody2D body = go.AddComponent<Rigidbody2D>();
				(body.gravityScale, body.velocity) = (0, new Vector2(0, 10));
			}
		}

		[Fact]
		public void BalloonBasketFliesAway()
		{
			MainCamera();
			(Mindy m, Toby t) = Players(0, 2);
			Transfballoon b = Basket();
			Balloons(2, 2);
			Engine.Frames(60);
			// Two balloons meet the need of two, so the flag is set and the basket has moved to
			// its float point of (1, 2.5).
			Assert.True(Balloon.balloonLimitMet);
			Assert.Equal(new Vector3(1, 2.5f, 0), b.transform.position);
			Press("InteractMindy", 3);
			// Three frames of Mindy's interact pull the rope from 6 down to 4.25, part way toward
			// the pulled point at 4.
			Assert.Equal(4.25f, Y(b.rope.transform));
			Engine.Frame();
			Input.Hold("InteractMindy");
			Press("ActionToby");
			Assert.True(b.ropeToDestroy == null);
			Assert.True(b.entranceBoxCollider.enabled);
			// Toby's action, with Mindy still pulling, removes the rope piece, enables the
			// entrance and parents both players to the basket.
			Assert.Equal((b.transform, b.transform), (m.transform.parent, t.transform.parent));
			float x = X(t);
			Engine.Frame();
			// With a basketFlightSpeed of 50, Toby moves more than one unit in a single frame.
			Assert.True(X(t) > x + 1);
			Engine.Frames(5);
			// Within five more frames, the scene with build index 2 is active.
			Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		}

		// A lift with Mindy on its floor, the left ramp open
		LiftBehavior Lift(out Mindy m)
		{
			// The lift floor is 4x1 at the origin and tagged Floor, and the lift trigger is
			// parented to it.
			GameObject floor = Box("LiftFloor", Vector2.zero, new Vector2(4, 1), tag: "Floor");
			LiftBehavior l = Box("Lift", new Vector2(0, 2), new Vector2(4, 4), true, "Windmill").AddComponent<LiftBehavior>();
			l.transform.SetParent(floor.transform);
			(l.floor, l.liftSpeed) = (floor, 5);
			l.rampLeft = At(-3, 0);
			// The left ramp starts at 95 degrees, while the tests treat a value of 3 or below as
			// closed.
			l.rampLeft.transform.eulerAngles = new Vector3(0, 0, 95);
			l.rampRight = At(3, 0);
			l.downPosition = At(0, 1);
			(l.delayToStartClosingRampLeft, l.delayToOpenLeftAfterClosed, l.delayWhenUpToOpenLeft) = (0.1f, 5, 0.5f);
			(l.rope, l.ropeStartPosition, l.ropesPositionOnLift) = (At(5, 3), At(5, 6), At(5, 0));
			// The rope's lift-side point is parented to the floor, so it moves down with it.
			l.ropesPositionOnLift.transform.SetParent(floor.transform);
			m = Player<Mindy>("Mindy", new Vector2(0, 1.5f));
			return l;
		}

		[Fact]
		public void LeverAndMindyLowerTheLift()
		{
			MainCamera();
			LiftBehavior l = Lift(out _);
			Engine.Frame();
			l.Using("Lever");
			Engine.Frames(70);
			// After the lever and 70 frames, the left ramp has turned down to 3 degrees or less.
			Assert.True(l.rampLeft.transform.eulerAngles.z <= 3);
			float y = Y(l.floor.transform);
			Press("InteractMindy", 5);
			Assert.Equal(y - 0.5f, Y(l.floor.transform), 3);
			// When y is 0, the expected scale of 6.5 equals the gap from the rope start at 6 down
			// to the attachment, now lowered by 0.5 to -0.5.
			Assert.Equal(6.5f + y, l.rope.transform.localScale.y, 3);
			Press("InteractMindy", 10);
			Engine.Frames(60);
			// After more interaction, the right ramp ends at 270 degrees and the left ramp has
			// opened past 90.
			Assert.Equal(270f, l.rampRight.transform.eulerAngles.z, 0);
			Assert.True(l.rampLeft.transform.eulerAngles.z > 90);
		}

		// A 1x1 box on the floor with its four side probes
		static MovableObjectBehavior Crate(float x)
		{
			GameObject go = Box("Crate", new Vector2(x, 1), Vector2.one, tag: "Box");
			go.AddComponent<Animator>();
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<AudioSource>();
			go.AddComponent<AudioManager>();
			MovableObjectBehavior b = go.AddComponent<MovableObjectBehavior>();
			GameObject Side(float dx, float dy)
			{
				// Each probe sits 0.6 off the center. Top and bottom probes are 0.8 wide and 0.4
				// tall, and left and right probes the reverse.
				GameObject s = Box("Side", new Vector2(x + dx, 1 + dy), dx == 0 ? new Vector2(0.8f, 0.4f) : new Vector2(0.4f, 0.8f), true);
				s.AddComponent<MovableObjectCollisionBehavior>();
				s.transform.SetParent(go.transform);
				return s;
			}
			(b.leftCollision, b.rightCollision, b.topCollision, b.bottomCollision) = (Side(-0.6f, 0), Side(0.6f, 0), Side(0, 0.6f), Side(0, -0.6f));
			// The crate's 1x1 box centered at y 1 rests on the floor top at 0.5.
			b.boxPosition = At(x, 1);
			b.boxPosition.transform.SetParent(go.transform);
			(b.pushSpeed, b.boxMove) = (0.05f, Clip("scrape"));
			return b;
		}

		[Fact]
		public void MindyPushesBox()
		{
			MainCamera();
			Players(0, -10);
			MovableObjectBehavior b = Crate(2);
			Input.Hold("HorizontalMindy", 1);
			Engine.Frames(10);
			float x = X(b);
			Engine.Frame();
			Assert.True(x > 2);
			// Once the push is underway, the crate moves 0.05 per frame, equal to pushSpeed.
			Assert.Equal(0.05f, X(b) - x, 4);
			AudioSource au = b.GetComponent<AudioSource>();
			Assert.True(au.isPlaying && au.clip == b.boxMove);
			b.transform.rotation = Quaternion.Euler(0, 0, 90);
			(b.leftCollision, b.rightCollision, b.topCollision, b.bottomCollision) = (b.bottomCollision, b.topCollision, b.leftCollision, b.rightCollision);
			x = X(b);
			Engine.Frame();
			Assert.Equal(0.05f, X(b) - x, 4);
			Assert.Equal(1f, Y(b), 4);
		}

		[Fact]
		public void StumpCapAndCloud()
		{
			MainCamera();
			Players(10, 0);
			// The stump sits within reach of Toby at x 0, and the cap sits within reach of Mindy
			// at x 10.
			CloudMushroomStumpBehavior s = Box("Stump", new Vector2(0.8f, 1.5f), Vector2.one, true).AddComponent<CloudMushroomStumpBehavior>();
			(s.healthpoint, s.cooldownTime) = (2, 0.5f);
			CloudMushroomCapBehavior c = Box("Cap", new Vector2(10.3f, 1.5f), Vector2.one, true).AddComponent<CloudMushroomCapBehavior>();
			(s.cap, s.capSpawn, c.cooldownTime, c.cloudSpawnPosition) = (c.gameObject, At(10, 1.5f), 0.5f, At(10, 5));
			GameObject cloud = Box("Cloud", Vector2.zero, new Vector2(3, 1), true, "Cloud");
			cloud.AddComponent<Rigidbody2D>().gravityScale = 0;
			CloudBehavior cb = cloud.AddComponent<CloudBehavior>();
			(cb.speed, cb.DelayBeforeFly, cb.minHeight, cb.maxHeight) = (2, 0.5f, -10, 50);
			c.cloudPrefab = Engine.Prefab(cloud);
			Engine.Frame();
			Press("ActionMindy");
			// Mindy's hit on the cap before it has moved spawns no cloud.
			Assert.Empty(GameObject.FindGameObjectsWithTag("Cloud"));
			Press("ActionToby");
			Press("ActionToby");
			Engine.Frames(25);
			// Two hits by Toby and a 25-frame wait leave the cap in place. A third hit moves it
			// onto the capSpawn marker, turned to 270 degrees.
			Assert.Equal(new Vector3(10.3f, 1.5f, 0), c.transform.position);
			Press("ActionToby");
			Assert.Equal(new Vector3(10, 1.5f, 0), c.transform.position);
			Assert.Equal(270f, c.transform.eulerAngles.z, 2);
			Engine.Frame();
			Press("ActionMindy");
			Press("ActionMindy");
			GameObject[] clouds = GameObject.FindGameObjectsWithTag("Cloud");
			// Two hits by Mindy on the moved cap spawn exactly one cloud.
			Assert.Single(clouds);
			Engine.Frames(20);
			// The cloud stays at the spawn height of 5 for 20 frames and then starts rising.
			Assert.Equal(5f, Y(clouds[0].transform));
			Engine.Frames(10);
			Assert.True(Y(clouds[0].transform) > 5.1f);
		}

		[Fact]
		public void ParentObjectAndStillTouchedTakenUp()
		{
			MainCamera();
			Mindy m = Players(0, 10).Item1;
			Probe door = Add<Probe>("Door", new Vector2(5, 5));
			door.tag = "Door";
			// The handle is a child of the door. It spans x -3 to 3, so Mindy touches it as well
			// as the lever at -1.2.
			Box("Handle", new Vector2(0, 1.5f), new Vector2(6, 1), true).transform.SetParent(door.transform);
			Box("Lever", new Vector2(-1.2f, 1.5f), Vector2.one, true, "Lever").AddComponent<Probe>();
			Engine.Frame();
			Press("ActionMindy");
			// Mindy's hit on the handle is recorded on the parent door.
			Assert.Equal("Mindy", door.hits);
			Input.Hold("HorizontalMindy", -1);
			Engine.Frames(6);
			Assert.Equal("Lever", m.objectToActivate);
			Engine.Frames(15);
			// After she has walked off the lever but is still inside the handle, the target falls
			// back to the door she is still touching.
			Assert.Equal("Door", m.objectToActivate);
		}

		[Fact]
		public void UprightTobyPushedOutAndReleased()
		{
			MainCamera();
			(Mindy m, Toby t) = Players(8, 1);
			// The area spans x 0 to 10. Mindy at 8 crouches, and Toby at 1 stays upright.
			SpookyAreaBehavior a = Box("Area", new Vector2(5, 1.5f), new Vector2(10, 4), true).AddComponent<SpookyAreaBehavior>();
			(a.isSpooky, a.timebeforePushback, a.pushbackSpeed) = (true, 0.1f, 0.5f);
			Input.Hold("CrouchMindy");
			Engine.Frames(100);
			Assert.True(X(m) < 7);
			float x = X(t);
			// Toby ends between -0.6 and -0.4, roughly his half-width outside the area's left edge
			// at 0. He then stays there.
			Assert.True(x < -0.4f && x > -0.6f);
			Engine.Frames(10);
			Assert.Equal(x, X(t));
		}

		[Fact]
		public void SingleBounceIdleAfterAndMushroomFloor()
		{
			MainCamera();
			MushroomBehavior b = Mushroom(3);
			Floor();
			// A block tagged Mushroom has its top at y 1.5. Mindy, spawned on it at 2.5, is
			// expected to be launched above y 3.
			Box("Shroom", new Vector2(50, 1), new Vector2(2, 1), tag: "Mushroom");
			Mindy m = Player<Mindy>("Mindy", new Vector2(50, 2.5f));
			m.mushRoomJumpMultiplier = 1.5f;
			Toby t = Player<Toby>("Toby", new Vector2(0, 1.5f));
			Input.Hold("HorizontalToby", 1);
			Animator an = b.GetComponent<Animator>();
			Until(() => an.GetInteger("AnimationSwitchValue") == 1);
			// With Mindy far away at x 50, the bounce uses jumpForce 10. After that, the animator
			// returns to value 0.
			Assert.Equal(10f, t.velocity.y);
			Until(() => an.GetInteger("AnimationSwitchValue") == 0);
			Until(() => Y(m) > 3);
		}

		[Fact]
		public void BubblesPopBySpikeBreakerTobyAndHeight()
		{
			UnityEngine.Random.InitState(2);
			MainCamera();
			Bubble carried = NewBubble(new Vector2(0, 1.5f));
			Bubble spiked = NewBubble(new Vector2(-10, 5));
			Bubble broken = NewBubble(new Vector2(-20, 5));
			Bubble hit = NewBubble(new Vector2(10, 1.5f));
			Bubble high = NewBubble(new Vector2(-30, 5));
			// A breaking height of 0 makes this bubble the one that pops by height. The others are
			// placed at a spike, at a breaker, under Toby and under Mindy.
			high.bubbleBreakingHeight = 0;
			Box("Spike", new Vector2(-10, 5), Vector2.one, true, "Spike");
			Box("Breaker", new Vector2(-20, 5), Vector2.one, true, "BubbleBreaker");
			Players(0, 10);
			foreach (Bubble b in new[] { spiked, broken })
				(b.bubblepopsound1, b.bubblepopsound2, b.bubblepopsound3, b.bubblepopsound4) = (Clip("1"), Clip("2"), Clip("3"), Clip("4"));
			Engine.Frame();
			Press("ActionToby");
			Press("ActionMindy");
			Engine.Frames(5);
			// Five frames on, the two bubbles that had pop sounds set are 0.14 seconds into
			// playback.
			Assert.Equal(0.14f, spiked.Audio.time, 4);
			Assert.Equal(0.14f, broken.Audio.time, 4);
			Until(() => carried.transform.parent != null);
			// This breaker is added at Mindy's spot only after the bubble there has been taken up.
			// The carried bubble is still expected to exist after 100 frames.
			Box("Breaker", new Vector2(0, 1.5f), Vector2.one, true, "BubbleBreaker");
			Assert.True(spiked == null && broken == null && hit == null);
			Assert.Equal(1, spiked.BubbleAnimator.GetInteger("ActionBubble"));
			Engine.Frames(100);
			Assert.True(carried != null && high == null);
		}

		[Fact]
		public void RockDropsOnceForCharacterAtButton()
		{
			MainCamera();
			Players(0, 10);
			GameObject rock = Box("Rock", new Vector2(3, 8), Vector2.one, tag: "Rock");
			Box("Button", new Vector2(0, 1), Vector2.one, true).AddComponent<Button>().targetOfButton = rock;
			Engine.Frame();
			Press("InteractToby");
			// Toby's interact at x 10, away from the button, leaves the rock without a body.
			Assert.Null(rock.GetComponent<Rigidbody2D>());
			Press("InteractMindy");
			Object.Destroy(Assert.IsType<Rigidbody2D>(rock.GetComponent<Rigidbody2D>()));
			Engine.Frame();
			Press("InteractMindy");
			// After Mindy's first press, the rock's body is removed by hand. A later press by
			// Mindy adds no new one, so the drop happens once.
			Assert.Null(rock.GetComponent<Rigidbody2D>());
		}

		[Fact]
		public void FewBalloonsStayAndUnpulledRopeNotCut()
		{
			MainCamera();
			Players(0, 2);
			Transfballoon b = Basket();
			Balloons(1, 2);
			Engine.Frames(60);
			Assert.False(Balloon.balloonLimitMet);
			Assert.Equal(new Vector3(1, 2, 0), b.transform.position);
			// The flag is set directly, so the rope steps below run even though one balloon of the
			// two needed never met the limit.
			Balloon.balloonLimitMet = true;
			Press("ActionToby");
			Press("InteractMindy", 2);
			Engine.Frames(30);
			// After 30 frames, the rope is back at its unpulled height of 6, and the next action
			// by Toby leaves the rope piece in place.
			Assert.Equal(6f, Y(b.rope.transform), 4);
			Press("ActionToby");
			Assert.True(b.ropeToDestroy != null);
		}

		[Fact]
		public void LiftNeedsClosedRampThenClimbsBack()
		{
			MainCamera();
			LiftBehavior l = Lift(out Mindy m);
			// The liftArea trigger matches the lift's bounds, and the ground to the right spans x
			// 5 to 15.
			Box("Area", new Vector2(0, 2), new Vector2(4, 4), true).AddComponent<liftArea>();
			Box("Ground", new Vector2(10, 0), new Vector2(10, 1), tag: "Floor");
			Engine.Frame();
			float y = Y(l.floor.transform);
			Press("InteractMindy", 5);
			Assert.Equal(y, Y(l.floor.transform));
			// Before the lever has closed the ramp, interacting leaves the floor where it was,
			// though Mindy's status becomes "lift".
			Assert.Equal("lift", m.status);
			l.Using("Lever");
			Engine.Frames(70);
			Press("InteractMindy", 5);
			Input.Hold("HorizontalMindy", 1);
			Until(() => m.status == "");
			y = Y(l.floor.transform);
			Engine.Frame();
			// Once Mindy has walked off and her status has cleared, the floor climbs back at 0.05
			// per frame. Ninety frames later, the left ramp is back at 95 degrees or more.
			Assert.Equal(0.05f, Y(l.floor.transform) - y, 4);
			Engine.Frames(90);
			Assert.True(l.rampLeft.transform.eulerAngles.z >= 95);
		}

		[Fact]
		public void BoxBlockedByPlayerWallOrRuleAndBreaks()
		{
			MainCamera();
			(Mindy m, Toby t) = Players(5, 0);
			MovableObjectBehavior b = Crate(2);
			b.isBreakable = true;
			(b.ANIMATIONCRACKED, b.ANIMATIONBREAK) = (1, 2);
			// The wall's right face is at x -0.5.
			Box("Wall", new Vector2(-1, 1), Vector2.one, true, "boxCollision");
			Input.Hold("HorizontalToby", 1);
			Input.Hold("HorizontalMindy", -1);
			Engine.Frames(40);
			// Toby pushes right while Mindy pushes left, so the crate stays at 2.
			Assert.Equal(2f, X(b));
			Input.Hold("HorizontalToby", -1);
			Engine.Frames(80);
			// The left probe spans x-0.8 to x-0.4. Its left edge meets the wall's face at -0.5
			// when x is 0.3.
			Assert.Equal(0.3f, X(b), 1);
			Input.Release("HorizontalMindy");
			Animator an = b.GetComponent<Animator>();
			Press("ActionMindy");
			Press("ActionMindy");
			// Two quick hits leave health at 1 with the cracked animation, 1. A later hit shows
			// the break animation, 2, and 25 frames on the crate is gone.
			Assert.Equal((1, 1), (b.health, an.GetInteger("BoxValue")));
			Engine.Frames(50);
			Press("ActionMindy");
			Assert.Equal(2, an.GetInteger("BoxValue"));
			Engine.Frames(25);
			Assert.True(b == null);
		}

		[Fact]
		public void CloudFollowsPlayersAndWrongHitsIgnored()
		{
			MainCamera();
			Players(0, 3);
			// The trigger spans x -3.5 to 6.5 and covers both players. The piece holding the Under
			// box is used as both the cap spawn and the cloud spawn.
			GameObject cloud = Box("Cloud", new Vector2(1.5f, 1.5f), new Vector2(10, 1), true);
			Rigidbody2D body = cloud.AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			CloudBehavior c = cloud.AddComponent<CloudBehavior>();
			(c.speed, c.DelayBeforeFly, c.minHeight, c.maxHeight) = (2, 10, -10, 2.5f);
			GameObject piece = new GameObject("Piece");
			Box("Under", new Vector2(8, 1.5f), Vector2.one, true).AddComponent<CloudUnderBehavior>().transform.SetParent(piece.transform);
			CloudMushroomStumpBehavior s = Box("Stump", new Vector2(0, 1.5f), Vector2.one, true).AddComponent<CloudMushroomStumpBehavior>();
			s.healthpoint = 1;
			CloudMushroomCapBehavior cap = Box("Cap", new Vector2(3, 1.5f), Vector2.one, true).AddComponent<CloudMushroomCapBehavior>();
			(s.cap, s.capSpawn, cap.cloudSpawnPosition) = (cap.gameObject, piece, piece);
			cap.cloudPrefab = Engine.Prefab(new GameObject("Puff") { tag = "Cloud" });
			Engine.Frame();
			Press("ActionMindy");
			Press("ActionToby");
			Assert.Equal(new Vector3(3, 1.5f, 0), s.cap.transform.position);
			// The stump is struck by Toby and the cap by Mindy in the cloud test. Here each player
			// hits the other's object, and the cap stays put while no cloud appears.
			Assert.Empty(GameObject.FindGameObjectsWithTag("Cloud"));
			Assert.Equal(new Vector2(0, -0.2f), body.velocity);
			Input.Hold("HorizontalToby", 1);
			Engine.Frames(40);
			Assert.True(piece == null);
			// After Toby walks away, the piece is gone, but with Mindy still under it the cloud
			// keeps sinking at 0.2.
			Assert.Equal(new Vector2(0, -0.2f), body.velocity);
			Input.Hold("HorizontalMindy", -1);
			Engine.Frames(40);
			// Once Mindy walks away too, the cloud rises at its speed of 2. Forty frames later it
			// is gone.
			Assert.Equal(new Vector2(0, 2), body.velocity);
			Engine.Frames(40);
			Assert.True(cloud == null);
		}
	}
}
