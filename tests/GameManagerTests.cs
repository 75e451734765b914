using UnityEngine;
using Xunit;

public class GameManagerTests {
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
}
