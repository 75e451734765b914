/*
 * Checks the HUD singletons in a quiet started round: energy refill and its bounds with the bar's
 * fill, hearts following lives, the score and best score, and the sound controls.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests {
	[Fact]
	public void TheEnergyBarRefillsWithinItsBoundsAndEasesItsFill() {
		GameManagerTests.Quiet();
		// From 100, minus 50, one second of refill must reach 54, which is 4 per second, with the
		// fill image at 0.54. Energy must stay between 0 and 100.
		EnergyBar.instance.DecreaseEnergy(50);
		Round.Wait(1);
		Assert.Equal(54, EnergyBar.instance.GetEnergy(), 0);
		Assert.Equal(0.54f, Round.Find<Image>().fillAmount, 2);
		EnergyBar.instance.DecreaseEnergy(200);
		Assert.Equal(0, EnergyBar.instance.GetEnergy());
		Assert.False(EnergyBar.instance.HasEnoughEnergyForWave());
		EnergyBar.instance.IncreaseEnergy(500);
		Assert.Equal(100, EnergyBar.instance.GetEnergy());
	}

	[Fact]
	public void TheHeartsMirrorLivesUpToTwelve() {
		GameManagerTests.Quiet();
		for (int i = 0; i < 10; ++i) {
			LivesBar.instance.IncreaseLives();
		}
		Assert.Equal(12, LivesBar.instance.GetLivesCount());
		// Ten more lives on top of the starting three must stop at 12. The scene's three other
		// sprite renderers are taken off the count.
		Assert.Equal(12, Round.All<SpriteRenderer>().Length - 3);
		LivesBar.instance.ResetLives();
		Assert.Equal(3, LivesBar.instance.GetLivesCount());
	}

	[Fact]
	public void TheScoreKeepsTheBestAndDropsBeginnerPoints() {
		// PlayerPrefs keeps its values in memory for the whole run, so the best score is set
		// before the load. Points scored in the beginner part must count for nothing.
		PlayerPrefs.SetInt("BestScore", 15);
		GameManagerTests.Quiet();
		Assert.Equal(15, Score.instance.GetBestScore());
		Score.instance.IncreaseScore(10);
		Assert.Equal(0, Score.instance.GetScore());
		GameManager.instance.SkipBegginerPart();
		Score.instance.IncreaseScore(10);
		Score.instance.IncreaseScore(10);
		Assert.Equal("20", Round.Find<Text>("Score").text);
		Assert.Equal(20, Score.instance.GetBestScore());
		Score.instance.SaveBestTime();
		Assert.Equal(20, PlayerPrefs.GetInt("BestScore"));
		Score.instance.Reset();
		Assert.Equal(0, Score.instance.GetScore());
	}

	[Fact]
	public void SoundsPlayFadeAndMute() {
		GameManagerTests.Quiet();
		Sounds.instance.Play(Sounds.instance.bounce2);
		Assert.Contains("sound: bounce2", Round.Output.ToString());
		AudioSource music = Sounds.instance.GetComponent<AudioSource>();
		Sounds.instance.FadeOutMusic();
		// Each fade must finish within 0.2 s.
		Round.Wait(0.2f);
		Assert.Equal(0, music.volume);
		Sounds.instance.FadeInMusic();
		Round.Wait(0.2f);
		Assert.Equal(Sounds.MUSIC_VOLUME, music.volume);
		Sounds.instance.StopMusic();
		Assert.Contains("music stopped", Round.Output.ToString());
		Sounds.instance.ToogleMute();
		Assert.True(Sounds.instance.IsMuted());
		Assert.Equal(0, AudioListener.volume);
		Sounds.instance.ToogleMute();
		Assert.Equal(1, AudioListener.volume);
	}
}
