/*
 * Runs a round. Start publishes the shared instance and calls the Init methods of PlayerElement,
 * EnemyElement and Spark. It then activates the tap-to-start screen and schedules the first enemy
 * for one second later. Difficulty follows a timed cycle: BEGINNER for 100 seconds, then EASY for
 * 13 seconds and HARD for 17, alternating. CreateEnemy reschedules itself with a delay range
 * chosen by the current difficulty. When lives reach zero, Restart shows an ad, waits two seconds
 * and reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : GameBehaviour {
  
  public static GameManager instance;

  private Difficulty difficulty;
  public enum Difficulty {
    BEGINNER,
    EASY,
    HARD
  }
  
  public Sprite redSparkSprite;
  public Sprite blueSparkSprite;
  public Sprite greenSparkSprite;
  
  public Sprite fireSpikeEnemySprite;
  public Sprite waterSpikeEnemySprite;
  public Sprite plantSpikeEnemySprite;
  
  [SerializeField]
  private TapToStartScreen tapToStartScreen;
  [SerializeField]
  private Text tutorialText;
  
  private void Start() {
    instance = this;
    
    difficulty = Difficulty.BEGINNER;
    
    this.Invoke(GoToEasy, Constants.BEGINNER_DURATION);
    
    PlayerElement.Init();
    EnemyElement.Init();
    Spark.Init();
    
    IXDENIACollectibleComponent.AddType<EnemyElement>();
    
    this.Invoke(CreateEnemy, 1);
    
    tapToStartScreen.gameObject.SetActive(true);
    
    Advertisement.Initialize ("YOUR_GAME_ID", true);
  }

  /// <summary>
  /// Maps the element's type to its spark sprite; any type other than fire, water or plant throws.
  /// </summary>
  public Sprite GetSparkSprite(Element element) {
    if (element.GetType() == Element.Type.FIRE) {
      return redSparkSprite;
    } else if (element.GetType() == Element.Type.WATER) {
      return blueSparkSprite;
    } else if (element.GetType() == Element.Type.PLANT) {
      return greenSparkSprite;
    } else {
      throw new UnityException();
    }
  }

  private void GoToEasy() {
    difficulty = Difficulty.EASY;
    
    this.Invoke(GoToHard, Constants.EASY_DURATION);
    
    // Once the skip button is inactive, FindGameObjectWithTag no longer returns it, so later calls
    // from GoToHard only change difficulty and reschedule.
    GameObject button = GameObject.FindGameObjectWithTag("SkipButton");
    if (button != null) {
      button.SetActive(false);
      Score.instance.gameObject.SetActive(true);
    }
  }
  
  private void GoToHard() {
    difficulty = Difficulty.HARD;
    
    this.Invoke(GoToEasy, Constants.HARD_DURATION);
  }
  
  private void CreateEnemy() {
    Vector2 pos = new Vector2();
    
    // X stays 0.36 world units inside each screen edge, and Y starts 0.36 above a line a tenth of
    // the screen height over the top, so enemies enter from off screen.
    float margin = 0.36f;
    float minX = margin + ViewportToWorldX(0);
    float maxX = ViewportToWorldX(1) - margin;
    pos.x = IXDENIAUtils.GetRandomNumberBetween(minX, maxX);
    pos.y = ViewportToWorldY(1.1f) + margin;
    
    List<Element.Type> enemyTypes = new List<Element.Type>{Element.Type.FIRE, Element.Type.WATER, Element.Type.PLANT};
    // Random.value is uniform in [0,1], so the last argument is true in about 13% of spawns.
    EnemyElement.Create(pos, IXDENIAUtils.GetRandomListElement(enemyTypes), Random.value < Constants.CHANCE_OF_SPIKE_ENEMY);
    
    float delay;
    if (difficulty == Difficulty.BEGINNER) {
      delay = IXDENIAUtils.GetRandomNumberBetween(Constants.BEGINNER_MIN_TIME_BETWEEN_ENEMIES, Constants.BEGINNER_MAX_TIME_BETWEEN_ENEMIES);
    } else if (difficulty == Difficulty.EASY) {
      delay = IXDENIAUtils.GetRandomNumberBetween(Constants.EASY_MIN_TIME_BETWEEN_ENEMIES, Constants.EASY_MAX_TIME_BETWEEN_ENEMIES);
    } else if (difficulty == Difficulty.HARD) {
      delay = IXDENIAUtils.GetRandomNumberBetween(Constants.HARD_MIN_TIME_BETWEEN_ENEMIES, Constants.HARD_MAX_TIME_BETWEEN_ENEMIES);
    } else {
      throw new UnityException();
    }
    
    this.Invoke(CreateEnemy, delay);
  }
  
  public void Damage() {
    GetComponent<PerlinShake>().PlayShake();
    
    Sounds.instance.Play(Sounds.instance.damage);
  }
  
  public Difficulty GetDifficulty() {
    return difficulty;
  }
  
  public void OnZeroLives() {
    StartCoroutine("Restart");
  }
  
  private IEnumerator Restart() {
    Advertisement.Show();
    yield return new WaitForSeconds(2);
    
    SceneManager.LoadScene(0);
    
    TapToStartScreen.instance.gameObject.SetActive(true);
    // Time.timeScale is global, so this pause outlasts the scene reload until the next tap resumes
    // it.
    Time.timeScale = 0;
  }
  
  public void SkipBegginerPart() {
    // Cancelling the pending call keeps the 100-second timer from later starting a second
    // EASY/HARD cycle alongside this one.
    this.CancelInvoke(GoToEasy);
    GoToEasy();
  }
  
  public bool IsInBeginnerPart() {
    return difficulty == Difficulty.BEGINNER;
  }
  
  public Text GetTutorialText() {
    return tutorialText;
  }
}
