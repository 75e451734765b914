/*
 * Stores an element's type and shows the matching sprite. It defines the cycle of which type beats
 * which. Every frame it emits a spark at the element's position on the background's sorting layer.
 */
using UnityEngine;

public class Element : GameBehaviour {
	public enum Type {
		FIRE, WATER, PLANT
	}

	[SerializeField] Sprite fireSprite;
	[SerializeField] Sprite waterSprite;
	[SerializeField] Sprite plantSprite;
	[SerializeField] SpriteRenderer backgroundSpriteRenderer;
	private Element.Type type;

	/// <summary>
	/// If the type matches no branch, the sprite is left unchanged but the type is still stored.
	/// </summary>
	public void SetTypeAndSprite (Type type) {
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (type == Type.FIRE) {
			spriteRenderer.sprite = fireSprite;
		}
		else if (type == Type.WATER) {
			spriteRenderer.sprite = waterSprite;
		}
		else if (type == Type.PLANT) {
			spriteRenderer.sprite = plantSprite;
		}

		this.type = type;
	}

	/// <summary>
	/// Water beats fire, plant beats water, and fire beats plant. Any value outside the three enum
	/// members throws.
	/// </summary>
	public static Element.Type GetTypeThatBeats(Element.Type type) {
		if (type == Element.Type.FIRE) {
			return Element.Type.WATER;
		}
		else if (type == Element.Type.WATER) {
			return Element.Type.PLANT;
		}
		else if (type == Element.Type.PLANT) {
			return Element.Type.FIRE;
		}
		throw new UnityException();
	}

	/// <summary>
	/// Hides System.Object.GetType, so callers holding an Element reference get the element type,
	/// not the runtime class.
	/// </summary>
	public Element.Type GetType() {
		return type;
	}

	void Update() {
		float x = transform.position.x;
		float y = transform.position.y;
		// One Spark per frame at a point from IXDENIAUtils.GetRandomPointInCircle with radius
		// 0.02. The spark is given the background's sorting layer so it draws at the same depth.
		Vector2 randomPoint = IXDENIAUtils.GetRandomPointInCircle(new Vector2(x, y), 0.02f);
		Component spark = Spark.Create(randomPoint, GameManager.instance.GetSparkSprite(this));
		spark.GetComponent<SpriteRenderer>().sortingLayerName = backgroundSpriteRenderer.sortingLayerName;
	}

	public SpriteRenderer GetBackgroundSpriteRenderer() {
		return backgroundSpriteRenderer;
	}
}
