/*
 * Shakes the main camera around its starting position for `duration` seconds, using Util.Noise
 * samples that are remapped to plus or minus `magnitude`. Full strength holds for the first half,
 * then fades linearly to zero. PlayShake restarts the coroutine. `isShaking` reports whether a
 * shake is running, and `test` triggers one shake from the inspector.
 */
using UnityEngine;
using System.Collections;

public class PerlinShake : MonoBehaviour
{

    // How long the object should shake for.
    public float duration = 0.5f;
    /// <summary>
    /// Set at the start of Shake and cleared only when the loop finishes and the position is
    /// restored.
    /// </summary>
    public bool isShaking;
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float speed = 1.0f;
    public float magnitude = 0.1f;
    /// <summary>
    /// Inspector trigger: Update clears it and calls PlayShake once.
    /// </summary>
    public bool test;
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
            PlayShake();
        }
    }

    IEnumerator Shake()
    {
        isShaking = true;
        float elapsed = 0.0f;
        
        originalCamPos = Camera.main.transform.position;

        float randomStart = Random.Range(-1000.0f, 1000.0f);
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // Can exceed 1 on the last frame, where the clamp keeps the damper at 0. At 0.75 the
            // damper is 1 - (2 * 0.75 - 1) = 0.5.
            float percentComplete = elapsed / duration;

            // We want to reduce the shake from full power to 0 starting half way through
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            // Calculate the noise parameter starting randomly and going as fast as speed allows
            float alpha = randomStart + speed * percentComplete;

            // map noise to [-1, 1]
            float x = Util.Noise.GetNoise(alpha, 0, 0) * 2.0f - 1.0f;
            // Both axes use the same alpha but pass it in different argument positions, so they
            // read different noise values.
            float y = Util.Noise.GetNoise(0, alpha, 0) * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;

            // The offset is added to the position captured before the loop, so the camera moves
            // around where it was.
            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
            yield return null;
        }
        // Restores the camera before clearing the flag, so isShaking stays true until the camera
        // is back.
        Camera.main.transform.position = originalCamPos;
        isShaking = false;
    }
}
