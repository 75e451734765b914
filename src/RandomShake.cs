/*
 * Jitters the main camera with a fresh random offset every frame for `duration` seconds, scaled by
 * `magnitude`. The offset is full strength for three quarters of the time, then fades to zero, and
 * the camera's starting position is restored at the end. PlayShake restarts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class RandomShake : MonoBehaviour
{
    public bool test;

    // How long the object should shake for.
    public float duration = 0.5f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float magnitude = 0.1f;
    private bool isShaking;
    private Vector3 originalCamPos;


    public void PlayShake()
    {
        // A shake cut short puts the camera back first, so the next one starts from its real position.
        if (isShaking)
        {
            Camera.main.transform.position = originalCamPos;
        }
        // Stopping first leaves a single Shake coroutine writing the camera position.
        StopAllCoroutines();
        StartCoroutine("Shake");
    }

    void Update() {
        if (test)
        {
            test = false;
        }
    }

    IEnumerator Shake()
    {
        isShaking = true;
        float elapsed = 0.0f;
        
        originalCamPos = Camera.main.transform.position;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // At 80% complete: 4 * 0.8 - 3 = 0.2, so the damper is 0.8.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            // The values are independent each frame, so unlike the noise-based shakes the motion
            // has no smoothness between frames.
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;
            print("camera x: " + x);
            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
            yield return null;
        }
        // Puts the camera back at the position it had when the shake began.
        Camera.main.transform.position = originalCamPos;
        isShaking = false;
    }
}
