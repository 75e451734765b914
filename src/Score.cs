/*
 * Stores the current score as the Text component's string and parses it back on every read. It
 * also holds the best score loaded from PlayerPrefs, which only SaveBestTime writes back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : IXDENIABehaviour {
  
  private int bestScore;
  
  public static Score instance;
  
  private bool hasSurpassedBestScore;
  
  private void Start() {
    instance = this;
    
    GetComponent<Text>().text = "0";
    
    bestScore = PlayerPrefs.GetInt("BestScore");
    
    Invoke ("OnIncreaseScoreTime", 1 * Time.timeScale);
    hasSurpassedBestScore = false;
    
    // The score starts hidden; GoToEasy in GameManager shows it.
    gameObject.SetActive(false);
  }
    
  public void IncreaseScore(int quantity) {
    // Points earned during the beginner phase are discarded.
    if (GameManager.instance.IsInBeginnerPart()) {
      return;
    }
    
    SetScore(GetScore() + quantity);
    
    if (GetScore() > bestScore) {
      bestScore = GetScore();
      if (!hasSurpassedBestScore) {
        hasSurpassedBestScore = true;
      }
    }
  }
  
  private void SetScore(int score) {
    GetComponent<Text>().text = (score + "");
  }
  
  public void Reset() {
    SetScore(0);
  }
  
  public int GetScore() {
    return int.Parse(GetComponent<Text>().text);
  }
  
  public void SaveBestTime() {
    PlayerPrefs.SetInt("BestScore", bestScore);
  }
  
  public int GetBestScore() {
    return bestScore;
  }
}
