/*
 * Short-lived hit particles instantiated from the HitSpark prefab rather than pooled. Each one
 * gets a random scale between 0.3 and 1.3, starts fading via Shrink after 0.2 seconds and destroys
 * itself after one second. CreateSystem bursts 100 of them with random velocities, the first 50
 * using sprite1 and the rest sprite2.
 */
using UnityEngine;

public class Spark : GameBehaviour {
  
  private const float DURATION = 0.2f;
  private const float FADE_SPEED = 3;
  
  private const int NUM_SPARKS = 100;
  
  public static GameObject prefab;
  
  private bool isFadingOut;
  
  public static void Init() {
    prefab = Resources.Load("HitSpark") as GameObject;
  }
  
  public static Spark Create(Vector3 pos, Sprite sprite) {
    GameObject spark = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
    spark.GetComponent<SpriteRenderer>().sprite = sprite;
    spark.GetComponent<Spark>().Reset();
    spark.GetComponent<Spark>().Init(Vector2.zero);
    return spark.GetComponent<Spark>();
  }
  
  public static void CreateSystem(Vector3 pos, Sprite sprite1, Sprite sprite2) {
    for (int i = 0; i < NUM_SPARKS; ++i) {
      GameObject spark = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
      spark.GetComponent<Spark>().Reset();
      spark.GetComponent<Spark>().Init(GetRandomVelocity());
      if (i < 50) {
        spark.GetComponent<SpriteRenderer>().sprite = sprite1;
      } else {
        spark.GetComponent<SpriteRenderer>().sprite = sprite2;
      }
    }
  }
  
  private static Vector2 GetRandomVelocity() {
    Vector2 velocity = Vector2.up;
    // The direction comes from rotating up by -180 to 180 degrees. Each axis is then scaled
    // independently by 12 times a random value, so each component reaches at most 12 in size and
    // the final direction is skewed by that scaling.
    float randRotation = IXDENIAUtils.GetRandomNumberBetween(-180, 180);
    velocity = IXDENIAUtils.RotateVector(velocity, randRotation);
    velocity.Scale(12 * (new Vector2(Random.value, Random.value)));
    return velocity;
  }
  
  public void Init(Vector2 velocity) {
    GetComponent<Rigidbody2D>().velocity = velocity;
    // Vector2.SignedAngle runs from -180 to 180, so a downward velocity turns the spark clockwise.
    float velocityAngle = Vector2.SignedAngle(Vector2.right, velocity);
    transform.Rotate(new Vector3(0, 0, velocityAngle));
  }
  
  private void Update() {
    if (isFadingOut) {
      Shrink();
    }
  }
  
  private void ScheduleFadeOutAndDestroy() {
    this.Invoke(FadeOut, DURATION);
    this.Invoke(Destroy, 1);
  }
  
  private void Destroy() {
    Destroy(gameObject);
  }
  
  private void FadeOut() {
    isFadingOut = true;
  }
  
  private void Reset() {
    // Cancelling first drops any pending fade or destroy before fresh ones are scheduled.
    CancelInvoke();
    ScheduleFadeOutAndDestroy();
    
    isFadingOut = false;
    ResetColorAndAlpha();
    
    float scale = IXDENIAUtils.GetRandomNumberBetween(0.3f, 1.3f);
    transform.localScale = new Vector3(scale, scale, 1);
  }
}
