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

    livesCount = 3;
    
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
    livesCount = 3;
  }
  
  private void RefreshHearts() {
    for (int i = 1; i <= livesCount; ++i) {
      transform.Find("Heart" + i).gameObject.SetActive(true);
    }
    for (int i = livesCount + 1; i <= 12; ++i) {
      transform.Find("Heart" + i).gameObject.SetActive(false);
    }
  }
  
  public void IncreaseLives() {
    if (livesCount < 12) {
      ++livesCount;
    }
    
    RefreshHearts();
  }
  
  public int GetLivesCount() {
    return livesCount;
  }
}
