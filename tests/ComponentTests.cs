/*
 * Tests single components, each on its own object in the empty scene Round.Empty builds, with
 * frames stepping at 1/60 s. Pointer input goes through Round.Press and Round.Release, with
 * Round.Point turning a world point into the screen pixels a press takes. Round.Wait(s) runs
 * round(s · 60) frames.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentTests {
	/// <summary>
	/// No PlayShake call comes before the first check for the Perlin and periodic shakes, so once
	/// test is set they must already be shaking; the random one is started by hand.
	/// </summary>
	[Fact]
	public void EachCameraShakeMovesTheCameraAndPutsItBack() {
		Camera camera = Round.Empty();
		camera.transform.position = new Vector3(1, 2, -10);
		PerlinShake perlin = new GameObject("Perlin").AddComponent<PerlinShake>();
		perlin.test = true;
		AssertShakes(camera, perlin.PlayShake);
		PeriodicShake periodic = new GameObject("Periodic").AddComponent<PeriodicShake>();
		periodic.test = true;
		AssertShakes(camera, periodic.PlayShake);
		RandomShake random = new GameObject("Random").AddComponent<RandomShake>();
		random.PlayShake();
		AssertShakes(camera, random.PlayShake);
	}

	// The camera shakes around where it stands, and a shake played again mid-way still ends there.
	private static void AssertShakes(Camera camera, System.Action playShake) {
		Vector3 home = new Vector3(1, 2, -10);
		// After six frames the camera must be off home by under 0.15. After a replay mid-shake and
		// 36 more frames it must be back exactly home.
		Round.Wait(0.1f);
		Vector3 offset = camera.transform.position - home;
		Assert.True(offset != Vector3.zero && offset.magnitude < 0.15f);
		playShake();
		Round.Wait(0.6f);
		Assert.Equal(home, camera.transform.position);
	}

	/// <summary>
	/// Shake is called after a first frame. 0.1 s later the offset must lie in (0, 0.5], and 0.4 s
	/// after that the object must be back exactly.
	/// </summary>
	[Fact]
	public void ShakeJittersAroundTheStartAndReturns() {
		Round.Empty();
		GameObject go = new GameObject("Shaken");
		go.transform.position = new Vector3(1, 1, 0);
		CShakeComponent shake = go.AddComponent<CShakeComponent>();
		Round.Frame();
		shake.Shake();
		Round.Wait(0.1f);
		Vector2 offset = go.transform.position - new Vector3(1, 1, 0);
		Assert.True(offset.magnitude > 0 && offset.magnitude <= 0.5f);
		Round.Wait(0.4f);
		Assert.Equal(new Vector3(1, 1, 0), go.transform.position);
	}

	[Fact]
	public void TheAnchorPlacesTheObjectOnceOrEveryFrame() {
		Camera camera = Round.Empty();
		GameObject go = new GameObject("Anchored");
		go.transform.position = new Vector3(0, 0, 3);
		IXDENIAAnchorComponent anchor = go.AddComponent<IXDENIAAnchorComponent>();
		anchor.anchorType = IXDENIAAnchorComponent.AnchorType.TOP_RIGHT;
		anchor.xOffset = -1;
		anchor.yOffset = -0.5f;
		Round.Frame();
		// For TOP_RIGHT, the view's right edge 5 · 720 / 1280 = 2.8125 plus xOffset −1 gives
		// 1.8125, the top 5 plus yOffset −0.5 gives 4.5, and z keeps its 3.
		Assert.Equal(new Vector3(5f * 720 / 1280 - 1, 4.5f, 3), go.transform.position);
		// Placed once, the object must not follow the camera to x = 1 until setPositionOnUpdate is
		// set; it then moves to 1 + 2.8125 − 1 = 2.8125.
		camera.transform.position = new Vector3(1, 0, -10);
		Round.Frame();
		Assert.Equal(5f * 720 / 1280 - 1, go.transform.position.x, 3);
		anchor.setPositionOnUpdate = true;
		Round.Frame();
		Assert.Equal(5f * 720 / 1280, go.transform.position.x, 3);
	}

	/// <summary>
	/// One frame after Beat the scale must be 1.2, and 0.1 s later 1; Shrink must bring a hand-set
	/// 1.1 down to 1.
	/// </summary>
	[Fact]
	public void BeatPulsesTheScaleAndShrinkOnlyShrinks() {
		Round.Empty();
		GameObject go = new GameObject("Beating");
		IXDENIABeatComponent beat = go.AddComponent<IXDENIABeatComponent>();
		Round.Frame();
		beat.Beat();
		Round.Frame();
		Assert.Equal(1.2f, go.transform.localScale.x, 3);
		Round.Wait(0.1f);
		Assert.Equal(1, go.transform.localScale.x);
		go.transform.localScale = new Vector3(1.1f, 1.1f, 1);
		beat.Shrink();
		Round.Wait(0.1f);
		Assert.Equal(1, go.transform.localScale.x);
	}

	/// <summary>
	/// Only the registered type can be listed, and only collectibles carrying that component
	/// appear. The one without a Rigidbody2D is left out, and asking for the unregistered Camera
	/// throws.
	/// </summary>
	[Fact]
	public void CollectiblesJoinTheirTypesRegistryOnStart() {
		Round.Empty();
		IXDENIACollectibleComponent.AddType<Rigidbody2D>();
		GameObject go = new GameObject("Collectible");
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		go.AddComponent<IXDENIACollectibleComponent>();
		new GameObject("Other").AddComponent<IXDENIACollectibleComponent>();
		Round.Frame();
		Assert.Equal(new[] { body }, IXDENIACollectibleComponent.GetAllCollectiblesOfType<Rigidbody2D>());
		Assert.Throws<UnityException>(() => IXDENIACollectibleComponent.GetAllCollectiblesOfType<Camera>());
	}

	[Fact]
	public void DragAndDropEasesTowardThePointerUntilRelease() {
		Round.Empty();
		GameObject go = new GameObject("Dragged");
		go.AddComponent<BoxCollider2D>();
		IXDENIADragAndDropComponent drag = go.AddComponent<IXDENIADragAndDropComponent>();
		// One frame after the pointer moves to x = 2, the object must have eased only to 0.384
		// rather than jumping.
		Round.Press(Round.Point(0, 0));
		Round.Press(Round.Point(2, 0));
		Assert.True(drag.IsDragging());
		Assert.Equal(0.384f, go.transform.position.x, 3);
		Round.Release();
		Assert.False(drag.IsDragging());
		float x = go.transform.position.x;
		Round.Frame();
		Assert.Equal(x, go.transform.position.x);
		// With the private enable field cleared by reflection, IsDragging must be false even right
		// after SetIsDragging(true).
		drag.SetIsDragging(true);
		typeof(IXDENIADragAndDropComponent).GetField("enable", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(drag, false);
		Assert.False(drag.IsDragging());
	}

	[Fact]
	public void ADragButtonCastsOnAReleaseInTheFieldOnly() {
		Round.Empty();
		GameObject go = new GameObject("Button");
		go.AddComponent<BoxCollider2D>();
		DragButton button = go.AddComponent<DragButton>();
		GameObject pointer = new GameObject("Pointer");
		int selects = 0, casts = 0;
		bool inField = true, enabled = false;
		button.Init(pointer, () => ++casts, () => inField, 0.2f, () => ++selects, () => enabled);
		Round.Press(Round.Point(0, 0));
		Round.Release();
		Assert.Equal(0, selects);

		enabled = true;
		Round.Press(Round.Point(0, 0));
		Assert.Equal(1, selects);
		Assert.True(pointer.activeSelf);
		Round.Press(Round.Point(1, 2));
		Assert.Equal(new Vector3(1, 2, 0), pointer.transform.position);
		Round.Release();
		Assert.Equal(1, casts);
		Assert.False(pointer.activeSelf);

		// Released after the in-field callback turns false, the press must cast nothing and leave
		// the button off.
		Round.Press(Round.Point(0, 0));
		inField = false;
		Round.Release();
		Assert.Equal(1, casts);
		Assert.True(button.IsOff());

		Round.Press(Round.Point(0, 0));
		button.OnReset();
		Assert.True(button.IsOff());
		Assert.False(pointer.activeSelf);
	}

	/// <summary>
	/// A despawned instance must come back active at the new position, and a spawn while it is
	/// active must make another. After Destroy and a frame it must not be reused, even though it
	/// was despawned.
	/// </summary>
	[Fact]
	public void ThePoolReusesADespawnedInstanceButNotADestroyedOne() {
		Round.Empty();
		GameObject prefab = new GameObject("Pooled");
		Engine.AddPrefab(prefab);
		GameObject first = IXDENIAObjectPool.Spawn(prefab, new Vector3(1, 2, 0), Quaternion.identity);
		IXDENIAObjectPool.Despawn(first);
		Assert.Same(first, IXDENIAObjectPool.Spawn(prefab, new Vector3(3, 4, 0), Quaternion.identity));
		Assert.True(first.activeSelf);
		Assert.Equal(new Vector3(3, 4, 0), first.transform.position);
		Assert.NotSame(first, IXDENIAObjectPool.Spawn(prefab, Vector3.zero, Quaternion.identity));
		IXDENIAObjectPool.Despawn(first);
		Object.Destroy(first);
		Round.Frame();
		Assert.NotSame(first, IXDENIAObjectPool.Spawn(prefab, Vector3.zero, Quaternion.identity));
	}
}
