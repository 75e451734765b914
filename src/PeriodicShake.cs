/*
 * Shakes the main camera for `duration` seconds along a sine and cosine path that starts at random
 * phases, fading the amplitude to zero over the last quarter of the shake. PlayShake stops any
 * shake in progress and restarts the coroutine. Ticking `test` in the inspector plays one shake on
 * the next frame.
 */
using UnityEngine;
using System.Collections;

public class PeriodicShake : MonoBehaviour
{

    /// <summary>
    /// Inspector trigger: Update clears it and calls PlayShake once.
    /// </summary>
    public bool test;
    // How long the object should shake for.
    public float duration = 0.5f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float speed = 3f;
    /// <summary>
    /// Each axis offset is multiplied by this and the damper, so x and y stay within plus or minus
    /// magnitude.
    /// </summary>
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
            PlayShake();
        }
    }

    IEnumerator Shake()
    {
        isShaking = true;
        float elapsed = 0.0f;

        // Separate random phases for x and y make each shake follow a different path.
        float randomStartX = Random.Range(-1000.0f, 1000.0f);
        float randomStartY = Random.Range(-1000.0f, 1000.0f);
        originalCamPos = Camera.main.transform.position;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / duration;

            // We want to reduce the shake from full power to 0 starting three quarters of the way through
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // Calculate the noise parameter starting randomly and going as fast as speed allows
            float alpha = randomStartX + percentComplete * speed;
            // The phase advances by `speed` radians over the whole shake. With speed 3, that is
            // just under half a sine period. At 50% complete the damper is 1 - clamp(-1) = 1, and
            // at 87.5% it is 1 - 0.5 = 0.5.
            float beta = randomStartY + percentComplete * speed;

            // map noise to [-1, 1]
            float x = Mathf.Sin(alpha);
            float y = Mathf.Cos(beta);

            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
            yield return null;
        }
        // The last loop frame may leave a small offset, so the captured position is put back.
        Camera.main.transform.position = originalCamPos;
        isShaking = false;
    }
}
