/*
 * Holds compile-time tuning values shared across the game: enemy fall speeds per difficulty,
 * energy costs and refill rate, life counts, scores and spawn settings. EnemyElement reads the
 * speeds, and EnergyBar and ElementButton read the energy values.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
	/// <summary>
	/// Fall speeds that EnemyElement applies as downward Rigidbody2D velocity, chosen by the
	/// current difficulty.
	/// </summary>
	public const float BEGINNER_ENEMY_SPEED = 0.7f;
	public const float EASY_ENEMY_SPEED = 1.4f;
	public const float HARD_ENEMY_SPEED = 1.8f;
	
	private const float SPIKE_ENEMY_SPEED_FACTOR = 0.65f;
	/// <summary>
	/// Spike enemies fall at 65% of normal speed, for example 0.65 * 1.4 = 0.91 on EASY.
	/// </summary>
	public const float BEGINNER_SPIKE_ENEMY_SPEED = SPIKE_ENEMY_SPEED_FACTOR * BEGINNER_ENEMY_SPEED;
	public const float EASY_SPIKE_ENEMY_SPEED = SPIKE_ENEMY_SPEED_FACTOR * EASY_ENEMY_SPEED;
	public const float HARD_SPIKE_ENEMY_SPEED = SPIKE_ENEMY_SPEED_FACTOR * HARD_ENEMY_SPEED;
	
	public const float BEGINNER_DURATION = 100;
	public const float EASY_DURATION = 13;
	public const float HARD_DURATION = 17;

	/// <summary>
	/// A full bar pays for 100 / 5 = 20 casts. At 4 per second, one cast's cost refills in 1.25 s,
	/// and an empty bar refills in 25 s.
	/// </summary>
	public const float MAX_ENERGY = 100;
	public const float ELEMENT_ENERGY_COST = 5;
	public const float ENERGY_RESTORED_PER_SECOND = 4;

	public const int STARTING_LIVES_COUNT = 3;
	public const int MAX_LIVES_COUNT = 12;

	public const int ENEMY_SCORE = 10;
	public const int SPIKE_ENEMY_SCORE = 20;
	public const int WALL_SCORE = 2;
	
	public const float CHANCE_OF_SPIKE_ENEMY = 0.13f;

	public const float BEGINNER_MIN_TIME_BETWEEN_ENEMIES = 3f;
	public const float BEGINNER_MAX_TIME_BETWEEN_ENEMIES = 5f;
	public const float EASY_MIN_TIME_BETWEEN_ENEMIES = 0.9f;
	public const float EASY_MAX_TIME_BETWEEN_ENEMIES = 3.5f;
	public const float HARD_MIN_TIME_BETWEEN_ENEMIES = 0.7f;
	public const float HARD_MAX_TIME_BETWEEN_ENEMIES = 1.9f;

	public const bool  ENABLE_ENEMIES = true;
}
