/*
 * Pauses time on Start; the first click or tap resumes time, starts gameplay music and hides this
 * screen.
 */
using UnityEngine;

public class TapToStartScreen : MonoBehaviour {
  
  public static TapToStartScreen instance;
  
  private void Start() {
    instance = this;
    
    Time.timeScale = 0;
  }
  
  private void Update() {
    if (Input.GetMouseButtonDown(0)) {
      Time.timeScale = 1;
      
      Sounds.instance.PlayGameplayMusic();
      
      gameObject.SetActive(false);
    }
  }
}
