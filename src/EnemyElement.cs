using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns falling enemy elements from a pooled prefab, with a fall speed set by difficulty and by
/// whether they are spikes. The first spike enemy also spawns a counter element below it. When an
/// enemy falls off the bottom, it is returned to the pool, the game takes damage, every enemy on
/// screen explodes and a life is lost. Explode draws sparks and plays one of eight explosion sounds
/// before destroying the object.
/// </summary>
public class EnemyElement : GameBehaviour {
	/// <summary>
	/// Loaded by Init, which must run before the first Create.
	/// </summary>
	private static GameObject prefab;
	private bool isSpike;
	/// <summary>
	/// Static, so it is shared by all enemies. Once set, later spike enemies skip the helper
	/// element.
	/// </summary>
	private static bool hasCreatedSpikeEnemy;

	public static void Init() {
		EnemyElement.prefab = Resources.Load("EnemyElement") as GameObject;
	}

	public static void Create(Vector2 pos, Element.Type type, bool isSpike) {
		GameObject go = IXDENIAObjectPool.Spawn(EnemyElement.prefab, pos, Quaternion.identity);
		go.GetComponent<Element>().SetTypeAndSprite(type);
		// Set before Reset, which uses the flag to pick a speed.
		go.GetComponent<EnemyElement>().isSpike = isSpike;
		go.GetComponent<EnemyElement>().Reset(isSpike);
		if (isSpike) {
			// Overwrites the sprite that SetTypeAndSprite just placed on the same SpriteRenderer.
			go.GetComponent<SpriteRenderer>().sprite = GetSpikeSprite(type);
			if (!hasCreatedSpikeEnemy) {
				hasCreatedSpikeEnemy = true;
				// A fire spike at (1, 4) gets a water player element at (1, -2), six units below,
				// with no button.
				PlayerElement.Create(new Vector2(pos.x, pos.y-6), Element.GetTypeThatBeats(type), null, true);
			}
		}

	}


	private static Sprite GetSpikeSprite(Element.Type type) {
		if (type == Element.Type.FIRE) {
			return GameManager.instance.fireSpikeEnemySprite;
		}
		else if (type == Element.Type.WATER) {
			return GameManager.instance.waterSpikeEnemySprite;
		}
		else if (type == Element.Type.PLANT) {
			return GameManager.instance.plantSpikeEnemySprite;
		}
		throw new UnityException();
	}


	private void Reset(bool isSpike) {
		float speed;
		// On EASY a spike falls at 0.91 and a normal enemy at 1.4 units per second. Any other
		// difficulty throws.
		if (GameManager.instance.GetDifficulty() == GameManager.Difficulty.BEGINNER) {
			speed = isSpike ? Constants.BEGINNER_SPIKE_ENEMY_SPEED : Constants.BEGINNER_ENEMY_SPEED;
		}
		else if (GameManager.instance.GetDifficulty() == GameManager.Difficulty.EASY) {
			speed = isSpike ? Constants.EASY_SPIKE_ENEMY_SPEED : Constants.EASY_ENEMY_SPEED;
		}
		else if (GameManager.instance.GetDifficulty() == GameManager.Difficulty.HARD) {
			speed = isSpike ? Constants.HARD_SPIKE_ENEMY_SPEED : Constants.HARD_ENEMY_SPEED;
		}
		else {
			throw new UnityException();
		}
		GetComponent<Rigidbody2D>().velocity = Vector2.down * speed;
	}
	
	void Update () {
		// Triggers once the position, converted to viewport Y, drops below -0.1, which is past the
		// bottom edge.
		if (WorldToViewportY(transform.position.y) < -0.1f) {
			IXDENIAObjectPool.Despawn(gameObject);
			GameManager.instance.Damage();
			// A snapshot of every EnemyElement found now is exploded with no player element, so a
			// miss clears the screen.
			foreach (EnemyElement enemy in new List<EnemyElement>(FindObjectsOfType<EnemyElement>())) {
				enemy.Explode(null);
			}
			LivesBar.instance.DecreaseLife();	
		}
	}

	public void Explode(PlayerElement playerElement) {
		Sprite sprite = GameManager.instance.GetSparkSprite(GetComponent<Element>());
		Sprite otherSprite;
		Vector2 pos;
		// With no player element, both spark sprites come from this enemy at its own position.
		// Otherwise the sparks mix both sprites at the midpoint: enemy (0, 2) and player (0, 0)
		// give (0, 1).
		if (playerElement == null) {
			otherSprite = sprite;
			pos = transform.position;
		}
		else {
			otherSprite = GameManager.instance.GetSparkSprite(playerElement.GetComponent<Element>());
			pos = (transform.position + playerElement.transform.position)/2;
		}
		Spark.CreateSystem(pos, sprite, otherSprite);
		
		List<AudioClip> explosions = new List<AudioClip>();
		explosions.Add(Sounds.instance.explosion1);
		explosions.Add(Sounds.instance.explosion2);
		explosions.Add(Sounds.instance.explosion3);
		explosions.Add(Sounds.instance.explosion4);
		explosions.Add(Sounds.instance.explosion5);
		explosions.Add(Sounds.instance.explosion6);
		explosions.Add(Sounds.instance.explosion7);
		explosions.Add(Sounds.instance.explosion8);

		// Picks one clip from the eight-item list through IXDENIAUtils.GetRandomListElement.
		AudioClip clip = IXDENIAUtils.GetRandomListElement(explosions);
		
		Sounds.instance.Play(clip);
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.transform.GetComponent<EnemyElement>() != null) {
			print("collision between enemies");
			// Each enemy in an overlapping pair gets its own trigger call. Only the higher one
			// moves its symbol and background to the top layers, so it draws over the lower one.
			if (transform.position.y > collider.transform.position.y) {
				GetComponent<SpriteRenderer>().sortingLayerName = "TopEnemyElementSymbol";
				GetComponent<Element>().GetBackgroundSpriteRenderer().sortingLayerName = "TopEnemyElementBackground";
			}
		}
	}

	public bool IsSpike() {
		return isSpike;
	}
}
