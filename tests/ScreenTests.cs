/*
 * Loads the Level1 or Samples scene at the start of each test and drives it with scripted input —
 * axes, buttons, clicks, touches, keys and GUI presses. The tests cover camera control, the
 * sliding map, dragging, camera rigs, vehicle orders, timed scene events, animations, pooled
 * effects, ambient sounds, sample windows, promotion globes, on-screen buttons and tower start-up.
 * Get, Private and Count are small lookups over the loaded scene shared by the tests. Screen
 * positions in clicks and touches are pixels; world positions in assertions are scene units.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	static T Get<T>(string name) where T : Component
	{
		return Object(name).GetComponent<T>();
	}

	static object Private(Component c, string field)
	{
		// Only fields declared on c's runtime type are searched, so a private field of a base
		// class is not found this way.
		return c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
	}

	static int Count(string name)
	{
		// Only objects active in the hierarchy count, so despawned pooled objects, which are
		// inactive, are left out.
		return Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);
	}

	[Fact]
	public void CameraPansFasterTheLongerHeldAndZoomsWithinItsLimits()
	{
		Engine.LoadScene("Level1");
		Camera cam = Camera.main;
		Run("wait 0.1", "axis Horizontal 1", "wait 0.5");
		float first = cam.transform.position.x;
		Run("wait 0.5");
		// After 0.5 s held the camera has moved 1.056. The next half second covers more than twice
		// that, so panning speeds up while held.
		Assert.Equal(1.056f, first, 2);
		Assert.True(cam.transform.position.x - first > 2 * first);
		Run("axis Horizontal 0", "wait 0.1", "axis Vertical -1", "wait 0.5", "axis Vertical 0");
		Assert.Equal(-1.056f, cam.transform.position.z, 2);
		Run("button Home");
		Assert.Equal(new Vector3(0, 80, 0), cam.transform.position);

		// A scroll of 0.1 takes the field of view from 60 to 55, which is 50 degrees per unit.
		Run("axis Mouse ScrollWheel 0.1", "wait 0.02", "axis Mouse ScrollWheel 0");
		Assert.Equal(55f, cam.fieldOfView, 3);
		// Spreading two fingers from 200 to 260 pixels apart takes it from 55 to 25: half a degree
		// per pixel of spread.
		Run("touch Began 600 395 Began 800 395", "touch Moved 570 395 Moved 830 395");
		Assert.Equal(25f, cam.fieldOfView, 3);
		// Scrolls far past the limits clamp to 10 and 90.
		Run("axis Mouse ScrollWheel 1", "wait 0.02");
		Assert.Equal(10f, cam.fieldOfView);
		Run("axis Mouse ScrollWheel -2", "wait 0.02", "axis Mouse ScrollWheel 0");
		Assert.Equal(90f, cam.fieldOfView);

		// Mission 6 (marker at map place (-8, -7)) moves the view to zone 1, whose spots take a tower at their pixels.
		Send("Map", "FinishedLocation", 4);
		Run("wait 8", "click 620 325", "gui [Y]es", "wait 0.2");
		// In zone 1 the same screen point that finds the spot at (15, 0, 10) from the home view
		// finds (115, 0, 10). This is the camera's 100-unit shift on x.
		Assert.Equal(new Vector3(100, 80, 0), cam.transform.position);
		Get<Bank>("Bank").credits = 100;
		Run("gui button", "gui button", "wait 6", "gui Gun", "move 850 495", "up 850 495", "wait 0.1");
		TurretAim tower = Object("Towers").transform.GetChild(0).GetComponent<TurretAim>();
		Assert.Equal(new Vector3(115, 0, 10), tower.transform.position);
		Assert.Equal(1, tower.zone);
	}

	[Fact]
	public void OrthographicZoomKeepsItsSizeAtLeastTwentyAndOneFingerDoesNotZoom()
	{
		Engine.LoadScene("Level1");
		Camera cam = Camera.main;
		Run("touch Began 600 395", "touch Moved 500 395");
		// One finger moving is a pan, not a pinch, so the field of view keeps its default 60.
		Assert.Equal(60f, cam.fieldOfView);
		cam.orthographic = true;
		Run("axis Mouse ScrollWheel -0.5", "wait 0.02", "axis Mouse ScrollWheel 0");
		// In orthographic mode scrolling changes orthographicSize and leaves the field of view
		// alone. A large scroll stops at the floor of 20.
		Assert.Equal(30f, cam.orthographicSize, 3);
		Assert.Equal(60f, cam.fieldOfView);
		Run("axis Mouse ScrollWheel 1", "wait 0.02");
		Assert.Equal(20f, cam.orthographicSize);
	}

	[Fact]
	public void MapSlidesInFrontOfTheCameraAndBackOutToItsOriginResettingTheCamera()
	{
		Engine.LoadScene("Level1");
		Transform map = Object("Map").transform;
		SlideInOut slide = map.GetComponent<SlideInOut>();
		Vector3 origin = Object("Map Origin").transform.position;
		Assert.Equal(origin, map.position);
		// The level's start brings it in; settled, it lies flat 8 units in front of the camera, turned half round.
		Run("wait 0.1");
		Assert.True(slide.OnScreen());
		Assert.True(Object("Show Map Sound").activeSelf);
		Run("wait 8");
		// Settled, the map lies at (0, 72, 0), 8 below the camera's height of 80.
		Assert.InRange(Vector3.Distance(new Vector3(0, 72, 0), map.position), 0, 0.01f);
		Assert.InRange(Vector3.Distance(new Vector3(38, 72, -24), Object("Event").transform.position), 0, 0.6f);
		Quaternion wobble = map.rotation;
		Run("wait 1");
		Assert.True(slide.slideIntoView);
		// Even when settled the map's rotation keeps changing.
		Assert.False(wobble == map.rotation);

		// Sent away from the follow rig: the main camera comes back first.
		Run("button Zoom");
		// ToggleMap while the follow camera is active switches back to the main camera at once.
		Send("Map", "ToggleMap");
		Assert.True(Object("Main Camera").activeSelf);
		Assert.False(Object("Follow Camera").activeSelf);
		Run("wait 2");
		// At 2 s the map is far out on z. By 4.1 s it is back at its origin and no longer counts
		// as on screen.
		Assert.InRange(map.position.z, 100, 900);
		Run("wait 2.1");
		Assert.False(slide.OnScreen());
		Assert.False(slide.slideIntoView);
		Assert.InRange(Vector3.Distance(origin, map.position), 0, 0.01f);
	}

	[Fact]
	public void TouchDragMovesDragableAndMovableObjectsOnly()
	{
		Engine.LoadScene("Level1");
		// Dragging the crate with one finger leaves it at (-5, 0.5, 5).
		Run("wait 8", "touch Began 500 295", "touch Moved 600 395", "touch Moved 650 445", "touch Ended 650 445");
		Assert.Equal(new Vector3(-5, 0.5f, 5), Object("Supply Crate").transform.position);
		// Through the second gesture the crate stays put, and the barricade is at (-40, 0.5, -20).
		Run("touch Moved 400 295", "touch Began 450 295", "touch Moved 300 195", "touch Ended 300 195");
		Assert.Equal(new Vector3(-5, 0.5f, 5), Object("Supply Crate").transform.position);
		Assert.Equal(new Vector3(-40, 0.5f, -20), Object("Barricade").transform.position);
		// A drag starting from another point leaves the barricade where it was.
		Run("touch Began 600 295", "touch Moved 700 395");
		Assert.Equal(new Vector3(-40, 0.5f, -20), Object("Barricade").transform.position);
	}

	[Fact]
	public void ZoomCyclesRigsFollowingTheSelectedTowerAndHomeOrSellingItGoesBack()
	{
		Engine.LoadScene("Level1");
		GameObject main = Object("Main Camera"), follow = Object("Follow Camera");
		// Each Zoom swaps between the main and follow rigs.
		Run("wait 8", "button Zoom", "wait 0.1");
		Assert.True(follow.activeSelf);
		Assert.False(main.activeSelf);
		Run("button Zoom");
		Assert.True(main.activeSelf);
		Assert.False(follow.activeSelf);

		// A gun bought and placed on the spot at (15, 10), selected, followed: its own camera looks down on it.
		Get<Bank>("Bank").credits = 100;
		Run("gui Gun", "click 850 495", "key Tab", "button Zoom", "wait 0.1");
		Transform tower = Object("Towers").transform.GetChild(0);
		Assert.True(follow.activeSelf);
		Assert.Same(Camera.main, Object("Follow Camera View").GetComponent<Camera>());
		// The follow view sits 80 straight above the selected tower.
		Assert.Equal(tower.position + new Vector3(0, 80, 0), Camera.main.transform.position);
		// After leaving the follow view, the tower is still selected after a click elsewhere.
		Run("button Exit", "click 700 395");
		Assert.True(tower.GetComponent<TurretAim>().selected);

		// Selling the followed tower brings the main camera back, and the tower is gone a second
		// later.
		Run("button Zoom", "button Zoom", "button Sell", "wait 0.1", "gui [Y]es", "wait 0.2");
		Assert.True(main.activeSelf);
		Assert.False(follow.activeSelf);
		Run("wait 1");
		Assert.False(tower);

		// A followed tower destroyed by a script that runs after the camera switcher.
		tower = Get<BuyTower>("Buy Tower").ImportPlace(TowerType.Gun, new Vector3(15, 0, 10), true);
		// The tower comes from ImportPlace instead of the menu, then is selected and followed the
		// same way.
		Run("wait 0.1", "key Tab", "button Zoom", "wait 0.1");
		Assert.True(follow.activeSelf);
		new GameObject("Attacker").AddComponent<Attacker>().tower = tower.GetComponent<TurretAim>();
		Run("wait 0.1");
		Assert.True(main.activeSelf);
	}

	class Attacker : MonoBehaviour
	{
		public TurretAim tower;
		/// <summary>
		/// Unity's null check on tower stops the damage once the tower is destroyed.
		/// </summary>
		void Update() { if (tower) tower.TakeDamage(1000, transform); }
	}

	[Fact]
	public void SelectedVehicleIsSentWhereTheGroundIsClicked()
	{
		Engine.LoadScene("Level1");
		Transform mark = Object("Go To Location").transform;
		// With nothing selected, clicks on the ground leave the mark at the origin.
		Run("wait 8", "click 600 200", "click 800 300");
		Assert.Equal(Vector3.zero, mark.position);
		Vector3 vehicle = Camera.main.WorldToScreenPoint(Object("Vehicle").transform.position);
		Run("click " + (int)vehicle.x + " " + (int)vehicle.y, "click 800 300");
		// After the vehicle is clicked, the next ground click moves the mark there and starts its
		// particles. A third click leaves it where it was.
		Assert.Equal(new Vector3(10, 1.1f, -9.5f), mark.position);
		Assert.True(mark.particleSystem.isPlaying);
		Run("click 900 300");
		Assert.Equal(new Vector3(10, 1.1f, -9.5f), mark.position);
	}

	[Fact]
	public void TimersWakeSpawnAndTurnTheLevelsObjects()
	{
		Engine.LoadScene("Level1");
		Run("wait 0.1");
		Assert.False(Object("Wreck Fire").activeSelf);
		Assert.False(Object("Crows").activeSelf);
		Assert.False(Object("Helicopter").activeSelf);
		// Each object wakes at its own time: the fire by 2.1 s, the smoke and crows by 4.1 s, the
		// dust by 5.2 s, the tree smoke by 7.2 s and the helicopter by 9.2 s.
		Run("wait 2");
		Assert.True(Object("Wreck Fire").activeSelf);
		Assert.False(Object("Wreck Smoke").activeSelf);
		Assert.False(Object("Crows").activeSelf);
		Run("wait 2");
		Assert.True(Object("Wreck Smoke").activeSelf);
		// Once every timer has fired, Awake Timers logs this and switches itself off.
		Assert.False(Object("Awake Timers").activeSelf);
		Assert.Contains("AwakeTimers: All transforms awaken, deactivating this script.", Debug.Lines);
		Assert.True(Object("Crows").activeSelf);
		Assert.False(Object("Dust").activeSelf);
		Run("wait 1.1");
		Assert.True(Object("Dust").activeSelf);
		Assert.False(Object("Tree Smoke").activeSelf);
		Run("wait 2");
		Assert.True(Object("Tree Smoke").activeSelf);
		// By 7.2 s the falling tree has turned 90 degrees about z.
		Assert.True(Quaternion.Euler(0, 0, 90) == Object("Falling Tree").transform.rotation);
		Assert.False(Object("Helicopter").activeSelf);
		Run("wait 2");
		Assert.True(Object("Helicopter").activeSelf);
		Assert.Contains("All spawned", Debug.Lines);
		// By 17.2 s the tree fall and its smoke are gone from the scene.
		Run("wait 8");
		Assert.Null(GameObject.Find("Tree Fall"));
		Assert.Null(GameObject.Find("Tree Smoke"));
	}

	[Fact]
	public void AwakeTimersWithMismatchedArraysLogAnErrorAndSwitchOff()
	{
		Engine.LoadScene("Level1");
		GameObject bad = new GameObject("Bad Timers");
		// The object is built inactive, so the arrays are set before its scripts first run.
		bad.SetActive(false);
		AwakeTimers timers = bad.AddComponent<AwakeTimers>();
		timers.timeToAwake = new float[] { 1, 2 };
		timers.transformToAwake = new Transform[] { new GameObject("Only One").transform };
		bad.SetActive(true);
		Run("wait 3");
		Assert.Contains("AwakeTimers: Time To Awake does not have the same amount as Transform To Awake. Please fix.", Debug.Lines);
		Assert.False(timers.gameObject.activeSelf);
		// Only One was created active and is still active.
		Assert.True(Object("Only One").activeSelf);
	}

	[Fact]
	public void AnimationsLoopPingPongAndPlayTheTurretsClipsOnKeys()
	{
		Engine.LoadScene("Level1");
		Run("wait 3");
		Assert.True(Get<Animation>("Windmill").IsPlaying("Spin"));
		// The windmill spins at half speed, and the flag loops.
		Assert.Equal(0.5f, Get<Animation>("Windmill")["Spin"].speed);
		Assert.True(Get<Animation>("Flag").IsPlaying("Wave"));
		Assert.Equal(WrapMode.Loop, Get<Animation>("Flag").wrapMode);

		Engine.LoadScene("Samples");
		Animation turret = Get<Animation>("SciencePoliceTurret");
		TestAnimation sample = Get<TestAnimation>("Sample");
		Run("wait 3");
		Assert.True(sample.animation.IsPlaying("Idle"));
		Assert.Equal(WrapMode.PingPong, sample.animation.wrapMode);
		Assert.False(turret.isPlaying);
		// Each entry is a key, then the clip that key must start on the turret.
		foreach (string k in new[] { "A TurretActivate", "D TurretDeactivate", "F SlowFire", "G FastFire" })
		{
			Run("key " + k.Split(' ')[0]);
			Assert.True(turret.IsPlaying(k.Split(' ')[1]));
		}
		// The clips are not looping: two seconds later the turret is still.
		Run("wait 2");
		Assert.False(turret.isPlaying);
	}

	[Fact]
	public void PunchIsSetByRunAnimationAndClearedOnlyInTheHitState()
	{
		Engine.LoadScene("Samples");
		Animator animator = Get<Animator>("Puncher");
		Send("Puncher", "RunAnimation");
		Run("wait 0.5");
		Assert.True(animator.GetBool("DoPunch"));
		// The bare state name Hit leaves DoPunch set. The full name with its layer clears it
		// within a frame.
		animator.HostSetState("Hit");
		Run("wait 0.1");
		Assert.True(animator.GetBool("DoPunch"));
		animator.HostSetState("Base Layer.Hit");
		Run("wait 0.02");
		Assert.False(animator.GetBool("DoPunch"));
	}

	[Fact]
	public void SlidingTextSeekerAndRotationMove()
	{
		Engine.LoadScene("Level1");
		TextMesh text = new GameObject("Floating Text").AddComponent<TextMesh>();
		text.fontSize = 50;
		text.gameObject.AddComponent<Sliding>();
		GameObject helicopter = Object("Helicopter");
		Vector3 helipad = Object("Helipad").transform.position;
		float before = Vector3.Distance(helicopter.transform.position, helipad);
		helicopter.SetActive(true);
		Run("wait 0.2");
		// The text grows from size 1: 1 + 100 × 0.2 = 21 at 0.2 s. By 0.6 s it reaches its own
		// size of 50.
		Assert.Equal(21, text.fontSize);
		Assert.Equal(0.6f, text.transform.position.y, 3);
		// Floating text faces the way the camera looks.
		Assert.Equal(Camera.main.transform.rotation, text.transform.rotation);
		Run("wait 0.4");
		Assert.Equal(50, text.fontSize);
		// Once switched on, the helicopter closes on the helipad by more than 5 units in 0.6 s.
		Assert.True(Vector3.Distance(helicopter.transform.position, helipad) < before - 5);
		Assert.NotEqual(Quaternion.identity, Object("Floating Debris").transform.rotation);
		// Reused from the pool, a damage number grows again from size 1.
		Transform prefab = Get<GameFlow>("Game Flow").waves[0].enemyPrefab[0].GetComponent<EnemyHealth>().damageNumbersPrefab;
		Transform number = PathologicalGames.PoolManager.Pools["Particles"].Spawn(prefab, Vector3.zero, Quaternion.identity);
		Run("wait 0.3");
		PathologicalGames.PoolManager.Pools["Particles"].Despawn(number);
		PathologicalGames.PoolManager.Pools["Particles"].Spawn(prefab, Vector3.zero, Quaternion.identity);
		Run("wait 0.1");
		// After despawning and spawning again, the same number restarts at size 1: 1 + 100 × 0.1 =
		// 11.
		Assert.Equal(11, number.GetComponent<TextMesh>().fontSize);
	}

	[Fact]
	public void ChimneySpawnsPooledSmokeEverySecondThatRemovesItself()
	{
		Engine.LoadScene("Level1");
		Run("wait 0.5");
		// One puff per second, each under the Particles pool. The count stops at three because
		// older puffs remove themselves.
		Assert.Equal(1, Count("Smoke Puff(Clone)"));
		Assert.Equal("Particles", Object("Smoke Puff(Clone)").transform.parent.name);
		Run("wait 2");
		Assert.Equal(3, Count("Smoke Puff(Clone)"));
		Run("wait 8");
		Assert.Equal(3, Count("Smoke Puff(Clone)"));
	}

	[Fact]
	public void PooledSelfDestructGoesBackToThePoolAndIsReused()
	{
		Engine.LoadScene("Level1");
		Transform prefab = Scenes.Prefab("Spark").transform;
		// The component is added to the prefab, so every spawned copy has a one-second timer.
		prefab.gameObject.AddComponent<SelfDestruct>().usePoolManager = true;
		prefab.GetComponent<SelfDestruct>().timer = 1;
		Transform spark = PathologicalGames.PoolManager.Pools["Particles"].Spawn(prefab, Vector3.zero, Quaternion.identity);
		Run("wait 0.9");
		Assert.True(spark.gameObject.activeSelf);
		Run("wait 0.2");
		Assert.False(spark.gameObject.activeSelf);
		// Despawning returned the spark to the pool, and the next spawn gives back the same
		// instance. Its timer runs again from the new spawn.
		Assert.Same(spark, PathologicalGames.PoolManager.Pools["Particles"].Spawn(prefab, Vector3.one, Quaternion.identity));
		Run("wait 1.1");
		Assert.False(spark.gameObject.activeSelf);
	}

	[Fact]
	public void PlayRandomAudioPlaysOneSoundEachCooldown()
	{
		Engine.LoadScene("Level1");
		AudioSource[] sounds = Object("Ambient Sounds").GetComponentsInChildren<AudioSource>();
		// No sound by 5.9 s, one by 6.1 s, silence by 7.6 s and one again by 12.2 s: one sound at
		// a time, about six seconds apart.
		Run("wait 5.9");
		Assert.Equal(0, sounds.Count(s => s.isPlaying));
		Run("wait 0.2");
		Assert.Equal(1, sounds.Count(s => s.isPlaying));
		Run("wait 1.5");
		Assert.Equal(0, sounds.Count(s => s.isPlaying));
		Run("wait 4.6");
		Assert.Equal(1, sounds.Count(s => s.isPlaying));
	}

	[Fact]
	public void SampleWindowsShowAndTheirTogglesHideWindowsZeroAndOne()
	{
		Engine.LoadScene("Samples");
		string screen = Run("wait 0.02", "show");
		Assert.Contains("Standard Label", screen);
		Assert.Contains("Lorem Ipsum is simply dummy text", screen);
		Assert.Contains("Radioactive GUI", screen);
		// Each toggle hides one window and leaves the others showing.
		screen = Run("gui Standard Components", "wait 0.02", "show");
		Assert.DoesNotContain("Standard Label", screen);
		Assert.Contains("Lorem Ipsum", screen);
		screen = Run("gui Sliders and Scrollbars", "wait 0.02", "show");
		Assert.DoesNotContain("Lorem Ipsum", screen);
		Assert.Contains("Radioactive GUI", screen);
	}

	[Fact]
	public void PromotionShowsAGlobeInItsColourOverTheTowerOnceItsParticlesEnd()
	{
		Engine.LoadScene("Level1");
		Transform tower = Object("Outpost Gun 1").transform;
		Get<Promotion>("Promotion").Promote(tower, Color.green);
		Transform globe = tower.Find("Promotion Globe(Clone)");
		// The globe sits 4 above the tower and within 2 of it on x, coloured both in its material
		// and its particles.
		Assert.Equal(tower.position.y + 4, globe.position.y);
		Assert.InRange(globe.position.x - tower.position.x, -2, 2);
		Assert.Equal(Color.green, globe.renderer.material.color);
		Assert.Equal(Color.green, globe.particleSystem.startColor);
		Run("wait 0.9");
		// The globe's renderer is off until its particles end, between 0.9 s and 1.1 s.
		Assert.False(globe.renderer.enabled);
		Run("wait 0.2");
		Assert.True(globe.renderer.enabled);
	}

	[Fact]
	public void OnScreenButtonsSwapTowerSetsAndFloat()
	{
		Engine.LoadScene("Level1");
		GameObject basic = Object("Basic Towers"), advanced = Object("Advanced Towers");
		Run("wait 0.1");
		Assert.True(basic.activeSelf);
		Assert.False(advanced.activeSelf);
		// The SwitchTowers button and the click at that screen point each swap which tower set is
		// active.
		Run("button SwitchTowers");
		Assert.False(basic.activeSelf);
		Assert.True(advanced.activeSelf);
		Run("click 1344 569");
		Assert.True(basic.activeSelf);
		Assert.False(advanced.activeSelf);

		Run("click 1344 727");
		Assert.True(Object("Follow Camera").activeSelf);
		GUITexture zoom = Object("Camera Buttons").transform.Find("Zoom").guiTexture;
		// A moved pixelInset is picked up within a frame as the button's stored position.
		zoom.pixelInset = new Rect(-50, 10, 64, 64);
		Run("wait 0.02");
		Assert.Equal(new Vector3(-50, 10, 0), (Vector3)Private(zoom.GetComponent<FloatingButton>(), "positionButton"));
	}

	[Fact]
	public void OutpostAndSavedTowersSwitchOnWithFullAmmoBars()
	{
		Engine.LoadScene("Level1");
		TowerSpawner spawner = Get<TowerSpawner>("Tower Spawner");
		Run("wait 0.1");
		foreach (GameObject template in spawner.towers)
		{
			// Each template stays inactive, while its clone is active with its private on flag
			// set.
			Assert.False(template.activeSelf);
			TurretAim clone = Object(template.name + "(Clone)").GetComponent<TurretAim>();
			Assert.True(clone.gameObject.activeSelf);
			Assert.True((bool)Private(clone, "on"));
		}
		foreach (TurretAim tower in Get<EnableTowers>("Outpost").turretAim)
			Assert.True((bool)Private(tower, "on"));

		Transform tower1 = Object("Outpost Gun 1").transform;
		AmmoBar bar = tower1.GetComponentInChildren<AmmoBar>();
		// The ammo bar sits at the viewport point 4 above the tower.
		Assert.True(Camera.main.WorldToViewportPoint(tower1.position + Vector3.up * 4) == bar.transform.position);
		Assert.Equal(64, bar.guiTexture.pixelInset.height);
		Assert.Equal(0, bar.transform.Find("UsedAmmoBar").guiTexture.pixelInset.height);
		bar.SetAmmo(4, 10);
		// With 4 of 10 shots left the bar is 64 × 0.4 = 25.6 high and the used part is 64 × 0.6 =
		// 38.4. Comparing ToString forms compares the rounded printed values instead of exact
		// floats.
		Assert.Equal(25.6f, bar.guiTexture.pixelInset.height, 3);
		Assert.Equal(new Rect(-2, -6.4f, 4, 38.4f).ToString(), bar.transform.Find("UsedAmmoBar").guiTexture.pixelInset.ToString());
	}
}
