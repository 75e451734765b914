/*
 * Runs the whole scene through Round and checks the game's rules: the paused start until the first
 * tap, enemies falling from above the screen, and the sorting of overlapping enemies. It also
 * covers speeds and difficulty over time, lives, the reload at zero lives and the spike tutorial.
 * Quiet gives most tests a started round whose timed spawns are cancelled and whose first-spike
 * flag is already set, so each test places its own enemies. Advance covers long stretches in
 * quarter-second frames.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameManagerTests {
	/// <summary>
	/// With timeScale at 0 no enemy may appear in 2 s. The tap at screen (360, 1200) must then
	/// start the round, the music and all.
	/// </summary>
	[Fact]
	public void ARoundStartsPausedUntilTheFirstTap() {
		Round.Load(started: false);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Round.Find<TapToStartScreen>() != null);
		Assert.Contains("ads: initialised", Round.Output.ToString());
		Round.Wait(2);
		Assert.Null(Round.Find<EnemyElement>());

		Round.Press(new Vector2(360, 1200));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("music: music", Round.Output.ToString());
		Assert.True(Round.Find<TapToStartScreen>() == null);
	}

	/// <summary>
	/// After 1.1 s an enemy must exist above y = 5. One second later it must have dropped by the
	/// beginner speed for its kind, to one decimal.
	/// </summary>
	[Fact]
	public void EnemiesAppearAboveTheTopAndFall() {
		Round.Load();
		Round.Wait(1.1f);
		EnemyElement enemy = Round.Find<EnemyElement>();
		Assert.NotNull(enemy);
		float y = enemy.transform.position.y;
		Assert.True(y > 5);
		Round.Wait(1);
		float speed = enemy.IsSpike() ? Constants.BEGINNER_SPIKE_ENEMY_SPEED : Constants.BEGINNER_ENEMY_SPEED;
		Assert.Equal(y - speed, enemy.transform.position.y, 1);
	}

	[Fact]
	public void OfTwoOverlappingEnemiesTheHigherDrawsOnTop() {
		Quiet();
		// The two enemies, 0.3 apart, overlap. The higher must take the top sorting layers for its
		// symbol and its background, while the lower keeps Default.
		EnemyElement.Create(new Vector2(0, 0), Element.Type.FIRE, false);
		EnemyElement.Create(new Vector2(0, 0.3f), Element.Type.WATER, false);
		Round.Frame();
		EnemyElement[] enemies = Round.All<EnemyElement>().OrderBy(e => e.transform.position.y).ToArray();
		Assert.Equal("Default", enemies[0].GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal("TopEnemyElementSymbol", enemies[1].GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal("TopEnemyElementBackground", enemies[1].GetComponent<Element>().GetBackgroundSpriteRenderer().sortingLayerName);
	}

	[Fact]
	public void ASpikeFallsSlowerWithItsSpikeSprite() {
		Quiet();
		GameManager.instance.SkipBegginerPart();
		EnemyElement.Create(new Vector2(0, 3), Element.Type.PLANT, true);
		EnemyElement.Create(new Vector2(1, 3), Element.Type.PLANT, false);
		EnemyElement spike = Round.All<EnemyElement>().First(e => e.IsSpike());
		Assert.Equal("plantSpikeEnemySprite", spike.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(-Constants.EASY_SPIKE_ENEMY_SPEED, spike.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.Equal(-Constants.EASY_ENEMY_SPEED, Round.All<EnemyElement>().First(e => !e.IsSpike()).GetComponent<Rigidbody2D>().velocity.y, 3);
	}

	[Fact]
	public void TheDifficultyCyclesFromBeginnerToEasyAndHard() {
		Quiet();
		// Advance(99) is 396 frames of 0.25 s and leaves the round still in the beginner part. At
		// 100.5 s it must be easy, with the score shown and the skip button gone; by 113.5 s it
		// must be hard, and by 130.5 s easy again.
		Advance(99);
		Assert.True(GameManager.instance.IsInBeginnerPart());
		Advance(1.5f);
		Assert.Equal(GameManager.Difficulty.EASY, GameManager.instance.GetDifficulty());
		Assert.True(Round.Find<Score>() != null);
		Assert.Null(GameObject.FindGameObjectWithTag("SkipButton"));
		Advance(13);
		Assert.Equal(GameManager.Difficulty.HARD, GameManager.instance.GetDifficulty());
		Advance(17);
		Assert.Equal(GameManager.Difficulty.EASY, GameManager.instance.GetDifficulty());
	}

	[Fact]
	public void SkippingTheBeginnerPartGoesToEasyOnce() {
		Quiet();
		GameManager.instance.SkipBegginerPart();
		Assert.Equal(GameManager.Difficulty.EASY, GameManager.instance.GetDifficulty());
		Assert.True(Round.Find<Score>() != null);
		Advance(13.5f);
		Assert.Equal(GameManager.Difficulty.HARD, GameManager.instance.GetDifficulty());
		// Without the cancel, the 100 s timer would go to EASY again at 100 s.
		Advance(96.5f);
		Assert.Equal(GameManager.Difficulty.HARD, GameManager.instance.GetDifficulty());
	}

	[Fact]
	public void AMissCostsALifeAndExplodesEveryEnemy() {
		Quiet();
		// One enemy starts near the bottom and is missed within 0.3 s. The other, still at y = 3,
		// must explode too, with one life and the third heart lost and the explosion sound printed
		// once.
		EnemyElement.Create(new Vector2(0, -5.9f), Element.Type.FIRE, false);
		EnemyElement.Create(new Vector2(1, 3), Element.Type.WATER, false);
		Round.Wait(0.3f);
		Assert.Empty(Round.All<EnemyElement>());
		Assert.Equal(2, LivesBar.instance.GetLivesCount());
		Assert.True(Round.Find<SpriteRenderer>("Heart2") != null);
		Assert.True(Round.Find<SpriteRenderer>("Heart3") == null);
		Assert.Contains("sound: damage", Round.Output.ToString());
		Assert.True(GameManager.instance.GetComponent<PerlinShake>().isShaking);
		// Split yields one more piece than the number of times its text occurs.
		Assert.Equal(1, Round.Output.ToString().Split("sound: explosion").Length - 1);
	}

	[Fact]
	public void AtZeroLivesAnAdShowsAndTheRoundReloadsPaused() {
		Quiet();
		LivesBar.instance.DecreaseLife();
		LivesBar.instance.DecreaseLife();
		Assert.DoesNotContain("ads: an ad is shown", Round.Output.ToString());
		LivesBar.instance.DecreaseLife();
		Round.Frame();
		Assert.Contains("ads: an ad is shown", Round.Output.ToString());
		Round.Wait(2.1f);
		// The load text must appear twice, counting the load Quiet ran, so one reload follows the
		// ad within 2.1 s. The reloaded round must be paused again, with three lives.
		Assert.Equal(2, Round.Output.ToString().Split("scene 0 loaded").Length - 1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Round.Find<TapToStartScreen>() != null);
		Assert.Equal(3, LivesBar.instance.GetLivesCount());
	}

	[Fact]
	public void TheFirstSpikeBringsATutorialElementThatBeatsIt() {
		Quiet();
		// Clearing the static flag makes this spike the first one. It must bring an immobile
		// tutorial element of water, the type that beats fire, at y = −2.
		typeof(EnemyElement).GetField("hasCreatedSpikeEnemy", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		EnemyElement.Create(new Vector2(0, 4), Element.Type.FIRE, true);
		PlayerElement tutorial = Round.Find<PlayerElement>();
		Assert.True(tutorial.IsImmobile());
		Assert.Equal(Element.Type.WATER, tutorial.GetComponent<Element>().GetType());
		Assert.Equal(-2, tutorial.transform.position.y, 3);

		// An ordinary enemy passes the tutorial element by.
		EnemyElement.Create(new Vector2(0, -1.8f), Element.Type.FIRE, false);
		Round.Wait(0.1f);
		EnemyElement ordinary = Round.All<EnemyElement>().First(e => !e.IsSpike());
		IXDENIAObjectPool.Despawn(ordinary.gameObject);
		// Once the ordinary enemy is despawned, 4 s must bring up the tutorial text. Nine seconds
		// more must see the spike gone with no life lost and the text removed.
		Round.Wait(4);
		Assert.True(Round.Find<UnityEngine.UI.Text>("TutorialText") != null);

		Round.Wait(9);
		Assert.Empty(Round.All<EnemyElement>());
		Assert.Equal(3, LivesBar.instance.GetLivesCount());
		Assert.True(Round.Find<UnityEngine.UI.Text>("TutorialText") == null);
		EnemyElement.Create(new Vector2(0, 4), Element.Type.FIRE, true);
		Assert.Null(Round.Find<PlayerElement>());
	}

	/// <summary>A started round with no enemies of its own.</summary>
	public static void Quiet() {
		Round.Load();
		// Stops the timed enemy spawns and marks the first spike as made, so spikes the tests
		// create bring no tutorial element.
		GameManager.instance.CancelInvoke("CreateEnemy");
		typeof(EnemyElement).GetField("hasCreatedSpikeEnemy", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
	}

	private static void Advance(float seconds) {
		// Runs int(seconds · 4) frames of 0.25 s with the pointer up. For example, 13.5 s gives 54
		// frames, and any remainder under a quarter second is dropped.
		for (int i = (int)(seconds * 4); i > 0; --i) {
			Engine.Frame(0.25f, Vector2.zero, false);
		}
	}
}
