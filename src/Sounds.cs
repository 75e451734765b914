/*
 * Shared holder of the game's clips. One-shot effects play at a fixed point, music plays through
 * this object's AudioSource, and mute works on the global AudioListener volume.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
  
  public static Sounds instance;
  
  public AudioClip tap;
  
  public AudioClip explosion1;
  public AudioClip explosion2;
  public AudioClip explosion3;
  public AudioClip explosion4;
  public AudioClip explosion5;
  public AudioClip explosion6;
  public AudioClip explosion7;
  public AudioClip explosion8;
  
  public AudioClip bounce1;
  public AudioClip bounce2;
  public AudioClip bounce3;
  
  public AudioClip nullified;
  public AudioClip damage;
  
  public AudioClip flick;
  
  public AudioClip music;
  private float musicFadeOutSpeed;
  private float musicFadeOutMinVolume;
  
  private bool muteOn;

  private const bool ENABLE_FX = true;
  private const bool ENABLE_MUSIC = true;
  private const bool ENABLE_SOUND = true;
  
  public const float PAUSE_MUSIC_VOLUME = 0;
  public const float MUSIC_VOLUME = 0.1f;

  private void Start() {
    instance = this;
    
    muteOn = false;
  }
  
  public void PlayGameplayMusic() {
    musicFadeOutSpeed = 0;
    
    GetComponent<AudioSource>().volume = MUSIC_VOLUME;
    
    GetComponent<AudioSource>().clip = music;
    GetComponent<AudioSource>().Play();
  }

  public void Play(AudioClip clip) {
    // Each call creates a temporary source at a fixed world position at full volume, so effects do
    // not depend on the caller's position.
    AudioSource.PlayClipAtPoint(clip, new Vector3(3.2f, 0.0f, 0), 1);
  }
  
  public void Mute(bool on) {
    muteOn = on;
    
    if (on) {
      // AudioListener.volume is global, so muting silences music and effects alike.
      AudioListener.volume = 0;
    } else {
      AudioListener.volume = 1;
    }
  }
  
  public void ToogleMute() {
    Mute(!IsMuted());
  }
  
  public bool IsMuted() {
    return muteOn;
  }
  
  public void StopMusic() {
    GetComponent<AudioSource>().Stop();
  }
  
  public void FadeOutMusic() {
    musicFadeOutSpeed = 1;
    musicFadeOutMinVolume = 0;
  }
  
  public void FadeInMusic() {
    musicFadeOutSpeed = -1;
  }
  
  private void Update() {
    // Speed 1 lowers the volume toward musicFadeOutMinVolume, -1 raises it toward MUSIC_VOLUME,
    // and 0, set by PlayGameplayMusic, stops adjusting.
    if (musicFadeOutSpeed != 0) {
      float value = GetComponent<AudioSource>().volume;
      // Dividing by timeScale keeps the fade in real time while the game is slowed; at speed 1 the
      // volume falls from 0.1 to 0 in 0.1 real seconds.
      value -= Time.deltaTime * musicFadeOutSpeed / Time.timeScale;
      if (value < musicFadeOutMinVolume) {
        value = musicFadeOutMinVolume;
      } else if (value > MUSIC_VOLUME) {
        value = MUSIC_VOLUME;
      }
      GetComponent<AudioSource>().volume = value;
    }
  }
}
