/*
 * Places level objects next to real players standing on a floor. It then acts either by pressing a
 * player's Action or Interact button or by calling Damaged and Using directly. Press holds a
 * button for some frames and releases it, so a hit comes from the player's own update and each
 * later Press is a new press. Results are read from animator integers, health, audio clips,
 * transforms and colliders, and from whether an object has been destroyed, which comparing it with
 * null shows.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The Objects the players hit and use, and the level pieces around them.
	/// </summary>
	public class ObjectTests : EngineTest
	{
		/// <summary>
		/// Set by NewGranny for the two granny tests.
		/// </summary>
		GrannyBehavior granny;
		GrannyBackBehavior back;
		GrannyDeathTrigger death;
		SpookyAreaBehavior area1, area2;
		Mindy mindy;

		// Records the last use
		class Spy : Object
		{
			/// <summary>
			/// Lets the lever test see which actor a lever passes to its target's Using.
			/// </summary>
			public string used;
			public override void Damaged(string actor) { }
			public override void Destroyed() { }
			public override void Using(string actor) => used = actor;
		}

		// Steps with the button held
		static void Press(string button, int frames = 1)
		{
			Input.Hold(button);
			Engine.Frames(frames);
			Input.Release(button);
		}

		// A player at x on the floor, with the main camera
		static T OnFloor<T>(string name, float x) where T : PlayerClass
		{
			// Only the first player makes the camera and the floor; the floor's top at y -1 meets
			// the bottom of a 2-high player centred at y 0.
			if (Camera.main == null)
			{
				MainCamera();
				Box("Floor", new Vector2(0, -1.5f), new Vector2(80, 1), tag: "Floor");
			}
			return Player<T>(name, new Vector2(x, 0));
		}

		// A script on a 2x2 trigger at x
		static T At<T>(string name, float x, string tag = "Untagged") where T : Component =>
			Box(name, new Vector2(x, 0), new Vector2(2, 2), true, tag).AddComponent<T>();

		static T With<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();

		static int Anim(Component c, string name = "AnimationSwitchValue") => c.GetComponent<Animator>().GetInteger(name);

		static Bush NewBush(float x)
		{
			Bush b = At<Bush>("Bush", x);
			b.health = 2;
			b.BushAnimator = With<Animator>(b);
			b.Audio = With<AudioSource>(b);
			b.grassIsHitSound = Clip("hit");
			b.grassCutDownSound = Clip("cut");
			return b;
		}

		static Plank NewPlank(float x)
		{
			Plank p = At<Plank>("Plank", x, "Plank");
			With<Animator>(p);
			p.ANIMATIONCRACKED = 1;
			p.ANIMATIONBREAK = 2;
			p.health = 2;
			p.Audio = With<AudioSource>(p);
			p.boxbreakssound = Clip("break");
			p.boxCollisionToDestroyForFalling = Box("Support", new Vector2(x, 5), Vector2.one);
			p.timeToDropDownOnDestroy = 0.5f;
			return p;
		}

		static DeathTreeBehavior NewTree(float x)
		{
			DeathTreeBehavior t = At<DeathTreeBehavior>("DeathTree", x);
			With<AudioManager>(t);
			With<AudioSource>(t);
			t.treeFallSound = Clip("fall");
			t.Stair = new GameObject("Stair");
			t.Stair.SetActive(false);
			t.tree = new GameObject("Tree");
			t.tree.AddComponent<Animator>();
			return t;
		}

		static Lever NewLever(GameObject target)
		{
			Lever l = At<Lever>("Lever", 0, "Lever");
			l.targetOfLever = target;
			l.animator = With<Animator>(l);
			l.Audio = With<AudioSource>(l);
			l.coolDown = 0.5f;
			return l;
		}

		static WindMill NewMill()
		{
			// A 20x20 trigger centred at the origin, so it spans x -10 to 10.
			WindMill w = Box("Mill", Vector2.zero, new Vector2(20, 20), true, "WindMill").AddComponent<WindMill>();
			w.animator = With<Animator>(w);
			w.animationACTIVE = 1;
			w.pushForce = new Vector2(2, 0);
			w.cooldownTime = 0.5f;
			return w;
		}

		static Rigidbody2D Balloon(float x)
		{
			Rigidbody2D b = Box("Balloon", new Vector2(x, 5), Vector2.one, tag: "Airballoon").AddComponent<Rigidbody2D>();
			// Without gravity a balloon's velocity changes only through windmill pushes.
			b.gravityScale = 0;
			return b;
		}

		// Toby at her back (x 0), Mindy at the death trigger and the second area (x 6)
		void NewGranny()
		{
			OnFloor<Toby>("Toby", 0);
			mindy = OnFloor<Mindy>("Mindy", 6);
			granny = new GameObject("Granny").AddComponent<GrannyBehavior>();
			With<Animator>(granny);
			With<AudioManager>(granny);
			With<AudioSource>(granny);
			granny.ANIMATIONDOWN = 1;
			granny.ANIMATIONFLYAWAY = 2;
			granny.timeToRecover = 0.5f;
			granny.sweapOffset = 2;
			granny.herBack = (back = At<GrannyBackBehavior>("Back", 0)).gameObject;
			granny.deathTrigger = (death = At<GrannyDeathTrigger>("DeathTrigger", 6)).gameObject;
			// The first spooky area is 4 wide at x -20, where no player stands; the tests watch
			// its width as granny recovers.
			granny.spookyArea = (area1 = Box("Area", new Vector2(-20, 0), new Vector2(4, 2), true).AddComponent<SpookyAreaBehavior>()).gameObject;
			area1.isSpooky = true;
			granny.spookyArea2 = (area2 = At<SpookyAreaBehavior>("Area2", 6)).gameObject;
			granny.roadBlock = new GameObject("RoadBlock");
		}

		[Fact]
		public void BushBreaksUnderTobysHits()
		{
			OnFloor<Toby>("Toby", 0);
			Bush bush = NewBush(0);
			Engine.Frame();
			// Holding Action for five frames still counts as one hit, taking health from 2 to 1.
			Press("ActionToby", 5);
			Assert.Equal(1, bush.health);
			Assert.Equal(1, Anim(bush, "ActionBellow"));
			Assert.Equal("hit", bush.Audio.clip.name);
			Engine.Frames(31);
			Assert.Equal(0, Anim(bush, "ActionBellow"));
			Press("ActionToby");
			Assert.Equal(2, Anim(bush, "ActionBellow"));
			Assert.Equal("cut", bush.Audio.clip.name);
			// The cut-down bush survives 33 more frames and is gone 3 frames after that.
			Engine.Frames(33);
			Assert.True(bush != null);
			Engine.Frames(3);
			Assert.True(bush == null);
		}

		[Fact]
		public void PlankBreaksUnderMindysHits()
		{
			OnFloor<Mindy>("Mindy", 0);
			Plank plank = NewPlank(0);
			GameObject support = plank.boxCollisionToDestroyForFalling;
			Engine.Frame();
			Press("ActionMindy");
			Assert.Equal(1, plank.health);
			Assert.Equal(1, Anim(plank, "ActionPlank"));
			Engine.Frames(50);
			Assert.True(support != null);
			Press("ActionMindy");
			Engine.Frames(6);
			Assert.Equal(2, Anim(plank, "ActionPlank"));
			Assert.Equal("break", plank.Audio.clip.name);
			// The support box above the plank goes first, and the plank itself about 30 frames
			// later.
			Engine.Frames(17);
			Assert.True(support != null);
			Engine.Frames(3);
			Assert.True(support == null);
			Engine.Frames(27);
			Assert.True(plank != null);
			Engine.Frames(3);
			Assert.True(plank == null);
		}

		[Fact]
		public void WrongPlayersHitsChangeNothing()
		{
			Bush bush = NewBush(0);
			Plank plank = NewPlank(10);
			DeathTreeBehavior tree = NewTree(20);
			Engine.Frame();
			// Each object takes damage only from its own player, Toby for bushes and the tree and
			// Mindy for planks; the wrong one leaves health, animation, sound and the stair
			// untouched.
			bush.Damaged("Mindy");
			plank.Damaged("Toby");
			tree.Damaged("Mindy");
			Engine.Frames(10);
			Assert.Equal(2, bush.health);
			Assert.False(bush.Audio.isPlaying);
			Assert.Equal(2, plank.health);
			Assert.Equal(0, Anim(plank, "ActionPlank"));
			Assert.True(plank.boxCollisionToDestroyForFalling != null);
			Assert.False(tree.Stair.activeSelf);
			Assert.False(tree.GetComponent<AudioSource>().isPlaying);
		}

		[Fact]
		public void LeverOpensAndClosesTheDoor()
		{
			OnFloor<Toby>("Toby", 0);
			Door door = Box("Door", new Vector2(20, 0), new Vector2(1, 2), tag: "Door").AddComponent<Door>();
			With<Animator>(door);
			door.animationOPEN = 1;
			door.animationCLOSE = 2;
			door.delayToHide = door.delayToShow = 0.2f;
			door.interactHitBox = new GameObject("DoorHitBox");
			NewLever(door.gameObject);
			BoxCollider2D wall = door.GetComponent<BoxCollider2D>();
			Engine.Frame();
			// Thirty frames of Interact open the door: its animation value is 1, and both the
			// wall's collider offset and the hit box move up to y 50.
			Press("InteractToby", 30);
			Assert.Equal(1, Anim(door));
			Assert.Equal(50f, wall.offset.y);
			Assert.Equal(50f, door.interactHitBox.transform.position.y);
			Press("InteractToby");
			Press("InteractToby");
			// After two more presses and 11 frames the door plays its close animation and both are
			// back at 0.
			Engine.Frames(11);
			Assert.Equal(2, Anim(door));
			Assert.Equal(0f, wall.offset.y);
			Assert.Equal(0f, door.interactHitBox.transform.position.y);
		}

		[Fact]
		public void Lever_DropsRockOnceSpawnsBoxEachUseAndUsesWindmill()
		{
			GameObject rock = new GameObject("Rock") { tag = "Rock" };
			Lever toRock = NewLever(rock);
			// The first use gives the rock a Rigidbody2D of mass UnMovableMass with x and rotation
			// frozen. The second use keeps the mass the test changed, so that set-up happens once,
			// and the rock then falls below 0.
			toRock.UnMovableMass = 50;
			GameObject target = new GameObject("BoxTarget") { tag = "Box" };
			target.transform.position = new Vector2(3, 1);
			Lever toBox = NewLever(target);
			toBox.transform.position = new Vector2(10, 0);
			// Toby at x 10 overlaps only the box lever's 2x2 trigger, so his Interact presses use
			// that lever; the other two are used directly.
			OnFloor<Toby>("Toby", 10);
			toBox.spawntargetOfLever = Engine.Prefab(new GameObject("Crate") { tag = "Crate" });
			Spy mill = new GameObject("Mill") { tag = "Windmill" }.AddComponent<Spy>();
			Lever toMill = NewLever(mill.gameObject);
			Engine.Frame();
			toRock.Using("Toby");
			Press("InteractToby", 5);
			toMill.Using("Mindy");
			Rigidbody2D body = rock.GetComponent<Rigidbody2D>();
			Assert.Equal(50f, body.mass);
			Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, body.constraints);
			body.mass = 1;
			toRock.Using("Toby");
			Press("InteractToby", 5);
			Assert.Equal(1f, body.mass);
			Engine.Frames(5);
			Assert.True(rock.transform.position.y < 0);
			GameObject[] crates = GameObject.FindGameObjectsWithTag("Crate");
			Assert.Equal(2, crates.Length);
			// After the two box-lever presses two Crate-tagged objects are found, crates[1] at the
			// target's (3, 1) raised by 5.
			Assert.Equal(new Vector3(3, 6, 0), crates[1].transform.position);
			// The lever forwards the use to its windmill target with Lever as the actor, not
			// Mindy.
			Assert.Equal("Lever", mill.used);
		}

		[Fact]
		public void MindysUsePushesBalloonsOncePerCooldown()
		{
			OnFloor<Mindy>("Mindy", 0);
			WindMill mill = NewMill();
			Rigidbody2D balloon = Balloon(3);
			Engine.Frame();
			// One use pushes the balloon by pushForce, 2 on x, and starts the animation, and a
			// second use during the cooldown adds nothing. Once the animation is back to 0 after
			// 50 frames, another use takes it to 4.
			Press("InteractMindy");
			Assert.Equal(2f, balloon.velocity.x);
			Assert.Equal(1, Anim(mill));
			Press("InteractMindy");
			Assert.Equal(2f, balloon.velocity.x);
			Engine.Frames(50);
			Assert.Equal(0, Anim(mill));
			Press("InteractMindy");
			Assert.Equal(4f, balloon.velocity.x);
		}

		[Fact]
		public void WindMill_IgnoresOtherActorsAndBalloonsThatLeft()
		{
			WindMill mill = NewMill();
			Rigidbody2D stays = Balloon(3), leaves = Balloon(-3);
			Engine.Frame();
			// Toby's use does nothing; the balloon moved to x 30 has left the trigger and is not
			// pushed by Mindy's use.
			mill.Using("Toby");
			Assert.Equal(0f, stays.velocity.x);
			Assert.Equal(0, Anim(mill));
			leaves.transform.position = new Vector2(30, 5);
			Engine.Frame();
			mill.Using("Mindy");
			Assert.Equal(2f, stays.velocity.x);
			Assert.Equal(0f, leaves.velocity.x);
		}

		[Fact]
		public void TobysHitFellsTheDeathTree()
		{
			OnFloor<Toby>("Toby", 0);
			DeathTreeBehavior tree = NewTree(0);
			Engine.Frame();
			Press("ActionToby");
			Assert.True(tree.Stair.activeSelf);
			Assert.True(tree.tree.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TreeFallAnim"));
			AudioSource audio = tree.GetComponent<AudioSource>();
			Assert.True(audio.isPlaying);
			Assert.Equal("fall", audio.clip.name);
		}

		[Fact]
		public void GrannyKnockedDownThenDefeated()
		{
			NewGranny();
			Engine.Frame();
			// Toby's hit at granny's back (x 0) knocks her down: the far area stops being spooky,
			// the one at Mindy's x 6 becomes spooky, and the death trigger stays active.
			Press("ActionToby");
			Assert.False(area1.isSpooky);
			Assert.True(area2.isSpooky);
			Assert.True(death.gameObject.activeSelf);
			Assert.Equal(1, Anim(granny));
			Engine.Frames(2);
			// Two frames in the spooky area push Mindy back. Her Action at the death trigger then
			// defeats granny, clearing the areas, trigger, road block and push-back, and 30 frames
			// later granny flies away.
			Assert.True(mindy.GetCharInfo().isPushBack);
			Press("ActionMindy");
			Engine.Frame();
			Assert.False(area1.gameObject.activeSelf || area2.gameObject.activeSelf || death.gameObject.activeSelf);
			Assert.False(granny.roadBlock.activeSelf);
			Assert.False(mindy.GetCharInfo().isPushBack);
			Engine.Frames(30);
			Assert.Equal(2, Anim(granny));
			Assert.Equal(4f, area1.GetComponent<BoxCollider2D>().size.x);
		}

		[Fact]
		public void Granny_RecoversWithAWiderAreaForThreeSeconds()
		{
			NewGranny();
			Engine.Frame();
			// After these direct hits, Mindy's on the back and Toby's on the death trigger, the
			// road block is still active and the animation value is 1, the down one.
			back.Damaged("Mindy");
			Engine.Frame();
			death.Damaged("Toby");
			Engine.Frame();
			Assert.True(granny.roadBlock.activeSelf);
			Assert.Equal(1, Anim(granny));
			// After 25 frames granny is back up: the areas are restored, her back is reset, the
			// trigger is hidden, and the first area is widened from 4 to 6 for 150 frames.
			Engine.Frames(25);
			Assert.True(area1.isSpooky);
			Assert.False(area2.isSpooky);
			Assert.False(back.isHerHit());
			Assert.False(death.gameObject.activeSelf);
			Assert.Equal(0, Anim(granny));
			BoxCollider2D box = area1.GetComponent<BoxCollider2D>();
			Assert.Equal(6f, box.size.x);
			Engine.Frames(150);
			Assert.Equal(4f, box.size.x);
		}

		[Fact]
		public void GroupIsClearedOnceTobyEnters()
		{
			Toby toby = OnFloor<Toby>("Toby", 0);
			GameObject group = At<GameobjectKillerFromTrigger>("Group", 5).gameObject;
			GameObject child = new GameObject("Child");
			child.transform.SetParent(group.transform);
			new GameObject("Child2").transform.SetParent(group.transform);
			// Two frames with Toby outside leave both children; once he stands in the trigger at x
			// 5 they are destroyed, and the emptied group itself within 7 more frames.
			Engine.Frames(2);
			Assert.Equal(2, group.transform.childCount);
			toby.transform.position = new Vector2(5, 0);
			Engine.Frames(2);
			Assert.True(child == null);
			Assert.Equal(0, group.transform.childCount);
			Assert.True(group != null);
			Engine.Frames(7);
			Assert.True(group == null);
		}

		[Fact]
		public void Killer_IgnoresOthersAndClearsForMindy()
		{
			Mindy m = OnFloor<Mindy>("Mindy", 0);
			GameObject group = At<GameobjectKillerFromTrigger>("Group", 5).gameObject;
			GameObject child = new GameObject("Child");
			child.transform.SetParent(group.transform);
			// An untagged crate inside the trigger destroys nothing; Mindy entering clears it as
			// Toby does.
			Box("Crate", new Vector2(5, 0), Vector2.one);
			Engine.Frames(3);
			Assert.True(child != null);
			m.transform.position = new Vector2(5, 0);
			Engine.Frames(2);
			Assert.True(child == null);
		}

		[Fact]
		public void StoryTextFadesInOnceAPlayerEnters()
		{
			StoryText text = At<StoryText>("Story", 0);
			SpriteRenderer sprite = With<SpriteRenderer>(text);
			text.speed = 1;
			// Neither the crate nor the player still at x 10 starts the fade; alpha begins at 0
			// with red still 1.
			Box("Crate", Vector2.zero, Vector2.one);
			GameObject player = Box("Toby", new Vector2(10, 0), new Vector2(1, 2), tag: "Player");
			Engine.Frames(3);
			Assert.Equal(0f, sprite.color.a);
			Assert.Equal(1f, sprite.color.r);
			player.transform.position = Vector3.zero;
			// Ten frames at speed 1 bring the alpha to 0.2.
			Engine.Frames(10);
			Assert.Equal(0.2f, sprite.color.a, 4);
		}

		static Water NewWater()
		{
			GameObject go = new GameObject("Water");
			go.AddComponent<MeshRenderer>();
			go.AddComponent<MeshFilter>();
			Water w = go.AddComponent<Water>();
			w.width = 4;
			w.height = 2;
			w.splits = 3;
			w.speed = 1;
			return w;
		}

		[Fact]
		public void WaterBuildsAWavingMesh()
		{
			Water water = NewWater();
			water.sortingLayer = "Water";
			water.orderInLayer = 5;
			Engine.Frame();
			MeshRenderer renderer = water.GetComponent<MeshRenderer>();
			Assert.Equal("Water", renderer.sortingLayerName);
			Assert.Equal(5, renderer.sortingOrder);
			Mesh mesh = water.GetComponent<MeshFilter>().mesh;
			// Width 4 and 3 splits give 5 columns one apart from x -2 to 2, each with a top vertex
			// at height 2 and a bottom one at 0. That makes 10 vertices, even ones on top, and 4
			// quads of two triangles, 24 indices. v[6] is the top of column 3, at x 1, raised by
			// sin(1)/35.
			Assert.Equal(24, mesh.triangles.Length);
			Vector3[] v = mesh.vertices;
			Assert.Equal(10, v.Length);
			Assert.Equal(new Vector3(1, 2 + Mathf.Sin(1) / 35, 0), v[6]);
			Assert.Equal(new Vector3(1, 0, 0), v[7]);
			Assert.Equal(-2f, v[0].x);
			Assert.Equal(2f, v[9].x);
			Engine.Frame();
			Assert.Equal(2 + Mathf.Sin(1 + 0.02f * Mathf.Sin(1)) / 15, mesh.vertices[6].y, 5);
		}

		[Fact]
		public void Water_OnValidateAndRealTimeEditApplyChanges()
		{
			Water water = NewWater();
			Engine.Frame();
			water.sortingLayer = "Front";
			water.orderInLayer = 3;
			// OnValidate applies the sorting layer and order at once. A changed splits count
			// rebuilds the mesh only once realTimeEdit is on: 1 split gives 3 columns, 6 vertices
			// and 12 indices.
			water.OnValidate();
			MeshRenderer renderer = water.GetComponent<MeshRenderer>();
			Assert.Equal("Front", renderer.sortingLayerName);
			Assert.Equal(3, renderer.sortingOrder);
			water.splits = 1;
			Engine.Frame();
			Mesh mesh = water.GetComponent<MeshFilter>().mesh;
			Assert.Equal(10, mesh.vertices.Length);
			water.realTimeEdit = true;
			Engine.Frame();
			Assert.Equal(6, mesh.vertices.Length);
			Assert.Equal(12, mesh.triangles.Length);
		}

		[Fact]
		public void BackgroundFollowsTheCameraByItsMultiplier()
		{
			Transform cam = MainCamera().transform;
			cam.position = new Vector2(4, 1);
			ParallaxingBackground bg = Add<ParallaxingBackground>("Background", new Vector2(3, 2));
			bg.bgMoveMultiplier = 0.5f;
			Engine.Frame();
			// The camera moves 10 right and 4 up; the background follows half the x shift, from 3
			// to 8, and keeps y 2.
			cam.position = new Vector2(14, 5);
			Engine.Frames(2);
			Assert.Equal(new Vector3(8, 2, 0), bg.transform.position);
		}

		// An asset at the origin with a ground below and walls at its sides
		static AssetController NewAsset()
		{
			AssetController a = Box("Asset", Vector2.zero, Vector2.one).AddComponent<AssetController>();
			a.collisionMask = ~0;
			// The ground's top at y -1 lies half a unit below the 1x1 asset's bottom.
			Box("Ground", new Vector2(0, -1.5f), new Vector2(10, 1));
			return a;
		}

		[Fact]
		public void AssetMovesLandsAndReportsSideHits()
		{
			AssetController asset = NewAsset();
			// The wall's left edge at x 0.55 is 0.05 from the asset's right side, and even a
			// downward move reports it as a right hit.
			GameObject wall = Box("Wall", new Vector2(1.05f, 0), Vector2.one);
			Engine.Frame();
			// Moving down 1 stops with the asset on the ground at y -0.5.
			asset.Move(new Vector3(0, -1, 0), Vector2.zero);
			Assert.Equal(-0.5f, asset.transform.position.y, 4);
			Assert.True(asset.collisions.below);
			Assert.Equal("Ground", asset.collisions.colliderBelow.name);
			Assert.True(asset.collisions.right && !asset.collisions.left);
			Assert.Same(wall, asset.collisions.colliderRight);
			// A 0.3 move into the wall leaves x at 0, while a left move with left input goes the
			// full 0.3; ResetObjects then clears the remembered colliders.
			asset.Move(new Vector3(0.3f, 0, 0), Vector2.zero);
			Assert.Equal(0f, asset.transform.position.x);
			asset.Move(new Vector3(-0.3f, 0, 0), Vector2.left);
			Assert.Equal(-0.3f, asset.transform.position.x, 4);
			asset.collisions.ResetObjects();
			Assert.Null(asset.collisions.colliderRight);
			Assert.Null(asset.collisions.colliderBelow);
		}

		[Fact]
		public void Asset_FlagsClearEachMoveButHitObjectsStay()
		{
			AssetController asset = NewAsset();
			GameObject wall = Box("Wall", new Vector2(-1.05f, 0), Vector2.one);
			Engine.Frame();
			// A 0.2 drop does not reach the ground 0.5 below, yet the wall 0.05 to the left is
			// flagged.
			asset.Move(new Vector3(0, -0.2f, 0), Vector2.zero);
			Assert.True(asset.collisions.left);
			Assert.False(asset.collisions.below);
			// After stepping away and landing, left is false but colliderLeft still names the
			// wall; a zero move clears below as well.
			asset.Move(new Vector3(0.5f, 0, 0), Vector2.right);
			asset.Move(new Vector3(0, -1, 0), Vector2.zero);
			Assert.True(asset.collisions.below);
			Assert.False(asset.collisions.left);
			Assert.Same(wall, asset.collisions.colliderLeft);
			asset.Move(Vector3.zero, Vector2.zero);
			Assert.False(asset.collisions.below);
		}
	}
}
