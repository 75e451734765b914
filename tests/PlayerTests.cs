/*
 * Plays the player's side through pointer input. A press on a button at y = −4.2 casts an element
 * of that button's type, dragging moves the element, and a fast release flicks it. The tests then
 * check the energy cost, hits on enemies of the right and wrong type, spikes, wall bounces and
 * sparks. Round.Point turns world points into the screen pixels that Press takes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void APressOnAButtonCastsAGrowingElementForFiveEnergy() {
		GameManagerTests.Quiet();
		Round.Press(Round.Point(0, -4.2f));
		PlayerElement element = Round.Find<PlayerElement>();
		Assert.Equal(Element.Type.WATER, element.GetComponent<Element>().GetType());
		Assert.Equal(-4.2f, element.transform.position.y, 3);
		Assert.Equal(0, element.transform.localScale.x);
		Assert.Contains("sound: tap", Round.Output.ToString());
		// Five energy is spent from 100. The 0.1 margin covers one 1/60 s frame of refill at 4 per
		// second, about 0.067.
		Assert.InRange(EnergyBar.instance.GetEnergy(), 95, 95.1f);
		Round.Wait(0.3f);
		Assert.Equal(1, element.transform.localScale.x);
	}

	[Fact]
	public void WithoutEnoughEnergyAPressIsNullified() {
		GameManagerTests.Quiet();
		// 100 − 96 leaves 4, below the 5 that a cast costs.
		EnergyBar.instance.DecreaseEnergy(96);
		Round.Press(Round.Point(-1.5f, -4.2f));
		Assert.Null(Round.Find<PlayerElement>());
		Assert.Contains("sound: nullified", Round.Output.ToString());
	}

	[Fact]
	public void TheElementFollowsThePointerAndIsFlickedOnRelease() {
		GameManagerTests.Quiet();
		Round.Press(Round.Point(0, -4.2f));
		PlayerElement element = Round.Find<PlayerElement>();
		// Screen x = 2 lies at the left edge, and the element must stop half a unit inside it, at
		// −2.8125 + 0.5.
		Round.Press(new Vector2(2, 300));
		Assert.Equal(-5f * Screen.width / Screen.height + 0.5f, element.transform.position.x, 3);
		// Seven presses straight up the middle, then the release, must flick the element upward
		// with no sideways speed. Two seconds later the element must be inactive.
		for (int y = 320; y <= 440; y += 20) {
			Round.Press(new Vector2(360, y));
		}
		Round.Release();
		Vector2 velocity = element.GetComponent<Rigidbody2D>().velocity;
		Assert.True(velocity.y > 2 && velocity.x == 0);
		Assert.Contains("sound: flick", Round.Output.ToString());
		Round.Wait(2);
		Assert.False(element.gameObject.activeSelf);
	}

	[Fact]
	public void ASlowReleaseLeavesTheElementAtRest() {
		GameManagerTests.Quiet();
		Round.Press(Round.Point(0, -4.2f));
		// A move of 0.01 is too slow to flick.
		Round.Press(Round.Point(0, -4.19f));
		Round.Release();
		Assert.Equal(Vector2.zero, Round.Find<PlayerElement>().GetComponent<Rigidbody2D>().velocity);
		Assert.DoesNotContain("sound: flick", Round.Output.ToString());
	}

	[Fact]
	public void TheTypeThatBeatsAnEnemyExplodesItAndScores() {
		GameManagerTests.Quiet();
		GameManager.instance.SkipBegginerPart();
		EnemyElement.Create(new Vector2(0, 0), Element.Type.FIRE, false);
		Round.Press(Round.Point(0, -4.2f));
		Round.Press(Round.Point(0, 0));
		Round.Frame();
		Assert.Empty(Round.All<EnemyElement>());
		Assert.True(Round.All<Spark>().Length >= 100);
		Assert.Contains("sound: explosion", Round.Output.ToString());
		Assert.Equal(10, Score.instance.GetScore());
	}

	[Fact]
	public void AWrongTypeIsNullifiedAndShrinksAway() {
		GameManagerTests.Quiet();
		EnemyElement.Create(new Vector2(0, 0), Element.Type.FIRE, false);
		// The button at x = 1.5 casts a type that does not beat fire. The element must shrink and,
		// 0.5 s later, compare equal to null, leaving the enemy in place.
		Round.Press(Round.Point(1.5f, -4.2f));
		PlayerElement element = Round.Find<PlayerElement>();
		Round.Press(Round.Point(0, 0));
		Round.Frame();
		Assert.True(element.IsShrinking());
		Assert.Contains("sound: nullified", Round.Output.ToString());
		Round.Wait(0.5f);
		Assert.True(element == null);
		Assert.Single(Round.All<EnemyElement>());
	}

	[Fact]
	public void OnlyAnElementAtRestBeatsASpike() {
		GameManagerTests.Quiet();
		GameManager.instance.SkipBegginerPart();
		EnemyElement.Create(new Vector2(0, 0), Element.Type.FIRE, true);
		Round.Press(Round.Point(0, -4.2f));
		PlayerElement moving = Round.Find<PlayerElement>();
		// A flicked, moving element must not beat the spike. A second element dragged to the
		// spike's current height must beat it, bringing the score to 20.
		for (int y = 120; y <= 200; y += 20) {
			Round.Press(new Vector2(360, y));
		}
		Round.Release();
		Round.Wait(1);
		Assert.True(moving.IsShrinking());
		Assert.Single(Round.All<EnemyElement>());

		Round.Release();
		Round.Press(Round.Point(0, -4.2f));
		Round.Press(Round.Point(0, Round.Find<EnemyElement>().transform.position.y));
		Round.Frame();
		Assert.Empty(Round.All<EnemyElement>());
		Assert.Equal(20, Score.instance.GetScore());
	}

	[Fact]
	public void AnElementBouncesOffAWallAndScoresTwo() {
		GameManagerTests.Quiet();
		GameManager.instance.SkipBegginerPart();
		Round.Press(Round.Point(0, -4.2f));
		PlayerElement element = Round.Find<PlayerElement>();
		// Five presses leftward must flick the element left. Within 0.5 s it must come back moving
		// right, scoring 2 for the bounce.
		for (int x = 340; x >= 260; x -= 20) {
			Round.Press(new Vector2(x, 120));
		}
		Round.Release();
		Assert.True(element.GetComponent<Rigidbody2D>().velocity.x < -2);
		Round.Wait(0.5f);
		Assert.True(element.GetComponent<Rigidbody2D>().velocity.x > 2);
		Assert.Contains("sound: bounce", Round.Output.ToString());
		Assert.Equal(2, Score.instance.GetScore());
	}

	[Fact]
	public void EveryElementLeavesATrailOfShortLivedSparks() {
		GameManagerTests.Quiet();
		EnemyElement.Create(new Vector2(0, 0), Element.Type.PLANT, false);
		Round.Frame();
		// A single spark must appear after one frame. It keeps its size for 0.15 s, is shrinking
		// by 0.25 s and is gone by 1.05 s.
		Spark spark = Round.All<Spark>().Single();
		Assert.Equal("greenSparkSprite", spark.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("Default", spark.GetComponent<SpriteRenderer>().sortingLayerName);
		float scale = spark.transform.localScale.x;
		Round.Wait(0.15f);
		Assert.Equal(scale, spark.transform.localScale.x);
		Round.Wait(0.1f);
		Assert.True(spark.transform.localScale.x < scale);
		Round.Wait(0.8f);
		Assert.True(spark == null);
	}
}
