/*
 * Tracks lives from 3 up to a cap of 12 and mirrors the count on child objects named Heart1 to
 * Heart12; reaching zero asks GameManager to restart.
 */
using UnityEngine;

public class LivesBar : GameBehaviour {
  
  private int livesCount;
  
  public static LivesBar instance;
  
  private void Start() {
    instance = this;

    livesCount = Constants.STARTING_LIVES_COUNT;
    
    RefreshHearts();
  }
  
  public void DecreaseLife() {
    --livesCount;
    
    // Only the exact drop to zero triggers the restart, so further decreases below zero do not
    // call it again.
    if (livesCount == 0) {
      GameManager.instance.OnZeroLives();
    }
    
    RefreshHearts();
  }
  
  public void ResetLives() {
    livesCount = Constants.STARTING_LIVES_COUNT;
  }
  
  private void RefreshHearts() {
    for (int i = 1; i <= livesCount; ++i) {
      transform.Find("Heart" + i).gameObject.SetActive(true);
    }
    for (int i = livesCount + 1; i <= Constants.MAX_LIVES_COUNT; ++i) {
      transform.Find("Heart" + i).gameObject.SetActive(false);
    }
  }
  
  public void IncreaseLives() {
    if (livesCount < Constants.MAX_LIVES_COUNT) {
      ++livesCount;
    }
    
    RefreshHearts();
  }
  
  public int GetLivesCount() {
    return livesCount;
  }
}
