/*
 * A pooled, flicked projectile. Create takes it from the pool at zero scale with its element type
 * and owning button, and Update grows it to full size. While idle, its scale eases toward the
 * targets set by StretchToVelocity. It despawns once it is more than a tenth of the viewport off
 * screen. An obstacle hit reflects it and scores 2; an enemy hit either explodes the enemy and
 * scores, or nullifies this element and makes it shrink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerElement : GameBehaviour {
  
  private static GameObject prefab;
  
  private Rigidbody2D rigidbody;
  
  private Vector2 firstPressPos;
  private Vector2 secondPressPos;
  private Vector2 currentSwipe;
  
  private GrowState growState;
  
  /// <summary>
  /// Normal of the obstacle found ahead by StretchToVelocity's raycast; a bounce reflects off this
  /// cached normal, not off the trigger contact.
  /// </summary>
  private Vector3 hitNormal;
  
  private float targetXScale;
  private float targetYScale;
  
  private bool isForSpikeEnemyTutorial;
  
  private enum GrowState {
    GROWING,
    SHRINKING,
    NONE
  }
  
  private ElementButton button;
  
  private void Start() {
    rigidbody = GetComponent<Rigidbody2D>();
  }
  
  public static void Init() {
    prefab = Resources.Load("PlayerElement") as GameObject;
  }
  
  public static PlayerElement Create(Vector2 pos, Element.Type type, ElementButton button, bool isForSpikeEnemyTutorial = false) {
    GameObject obj = IXDENIAObjectPool.Spawn(prefab, pos, Quaternion.identity);
    
    obj.GetComponent<Element>().SetTypeAndSprite(type);
    
    PlayerElement elem = obj.GetComponent<PlayerElement>();
    elem.button = button;
    elem.isForSpikeEnemyTutorial = isForSpikeEnemyTutorial;
    
    // Reset sets the scale to 1 and the state to NONE, so the zero scale and GROWING state must be
    // set after it.
    elem.Reset();
    obj.GetComponent<FlickComponent>().Reset();
    
    elem.transform.localScale = Vector2.zero;
    elem.growState = GrowState.GROWING;
    
    return elem;
  }
  
  private void Reset() {
    growState = GrowState.NONE;
    transform.localScale = new Vector3(1, 1, 1);
    
    targetXScale = 1;
    targetYScale = 1;
    
    if (isForSpikeEnemyTutorial) {
      StartCoroutine("ShowTutorial");
    }
  }
  
  private IEnumerator ShowTutorial() {
    yield return new WaitForSeconds(4);
    GameManager.instance.GetTutorialText().gameObject.SetActive(true);
  }
  
  private void Update() {
    if (WorldToViewportY(transform.position.y) > 1.1f || WorldToViewportY(transform.position.y) < -0.1f || WorldToViewportX(transform.position.x) < -0.1f || WorldToViewportX(transform.position.x) > 1.1f) {
      IXDENIAObjectPool.Despawn(gameObject);
    }
    
    if (growState == GrowState.SHRINKING) {
      Shrink();
    } else if (growState == GrowState.GROWING) {
      Grow();
      if (transform.localScale.x >= 1) {
        transform.localScale = new Vector3(1, 1, 1);
        
        growState = GrowState.NONE;
      }
    } else {
      Vector2 tempScale = transform.localScale;
      // Frame-rate scaled easing: each frame closes deltaTime×15 of the gap, e.g. 0.25 of it at 60
      // fps.
      tempScale.x = Mathf.Lerp(tempScale.x, targetXScale, Time.deltaTime * 15);
      tempScale.y = Mathf.Lerp(tempScale.y, targetYScale, Time.deltaTime * 15);
      transform.localScale = tempScale;
    }
  }
  
  private void OnTriggerStay2D(Collider2D collider) {
    
  }
  
  private void OnTriggerEnter2D(Collider2D collider) {
    if (collider.tag == "Obstacle") {
      rigidbody.velocity = Vector2.Reflect(rigidbody.velocity, hitNormal);
      
      StretchToVelocity(rigidbody.velocity);
      
      List<AudioClip> bounceClips = new List<AudioClip>();
      bounceClips.Add(Sounds.instance.bounce1);
      bounceClips.Add(Sounds.instance.bounce2);
      bounceClips.Add(Sounds.instance.bounce3);
      AudioClip clip = IXDENIAUtils.GetRandomListElement(bounceClips);
      Sounds.instance.Play(clip);
    
      Score.instance.IncreaseScore(Constants.WALL_SCORE);
    }
    
    EnemyElement enemyElem = collider.transform.GetComponent<EnemyElement>();
    if (growState != GrowState.SHRINKING && enemyElem != null) {
      Element.Type elemType = GetComponent<Element>().GetType();
      Element.Type enemyElemType = collider.transform.GetComponent<Element>().GetType();
      // A win needs this type to beat the enemy's type; against a spike, any nonzero velocity
      // turns a win into a loss, so only a resting element beats spikes.
      bool win = elemType == Element.GetTypeThatBeats(enemyElemType);
      if (enemyElem.IsSpike()) {
        if (rigidbody.velocity.magnitude > 0) {
          win = false;
        }
      }
      // A tutorial element ignores ordinary enemies and reacts only to spikes.
      if (!isForSpikeEnemyTutorial || enemyElem.IsSpike()) {
        if (win) {
          IXDENIAObjectPool.Despawn(gameObject);
          collider.transform.GetComponent<EnemyElement>().Explode(this);
          if (enemyElem.IsSpike()) {
            Score.instance.IncreaseScore(Constants.SPIKE_ENEMY_SCORE);
          } else {
            Score.instance.IncreaseScore(Constants.ENEMY_SCORE);
          }
          if (isForSpikeEnemyTutorial) {
            GameManager.instance.GetTutorialText().gameObject.SetActive(false);
          }
        } else {
          Sounds.instance.Play(Sounds.instance.nullified);
          // Once SHRINKING, the element is excluded from further enemy checks by the growState
          // test above.
          growState = GrowState.SHRINKING;
          rigidbody.velocity = Vector2.zero;
        }
      }
    }
  }
  
  public bool IsShrinking() {
    return growState == GrowState.SHRINKING;
  }
  
  public void StretchToVelocity(Vector2 newVelocity) {
    // Below speed 4 the width target is 1; from 4 on, the element turns to face its motion and the
    // width is 0.5+2/speed. E.g. speed 8 gives a width of 0.75 and a height of 1.125, since the
    // height moves half as far the other way.
    if (newVelocity.magnitude < 4) {
      targetXScale = 1;
    } else {
      transform.rotation = IXDENIAUtils.GetAngleToFaceDirection(newVelocity);
      targetXScale = 0.5f + 2.0f / newVelocity.magnitude;
    }
    targetYScale = 1 - 0.5f * (targetXScale - 1);
    
    RaycastHit2D raycast;
    // Casts up to 2000 units along the new velocity on layer 8 only; the normal changes only when
    // the hit is tagged Obstacle, otherwise the previous one is kept.
    raycast = Physics2D.Raycast(transform.position, newVelocity, 2000, 1 << 8);
    if (raycast.collider != null && raycast.collider.tag == "Obstacle") {
      hitNormal = raycast.normal;
    }
  }
  
  public bool IsImmobile() {
    return isForSpikeEnemyTutorial;
  }
  
  public ElementButton GetButton() {
    return button;
  }
}
