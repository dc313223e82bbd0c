/*
 * Jitters this object around a point 4 units behind its parent on the z axis, using a random XY
 * offset scaled by the intensity. StartShake sets how long and how hard; a timer of -100 shakes
 * until changed, and other positive timers count down each frame.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour 
{
    private Vector3 initialPosition;
    private float shakeTime;
    private float shakeIntensity;

    void LateUpdate()
    {
        // The anchor is recomputed every frame from the parent, so the shake follows a moving
        // parent instead of drifting from a stale start point.
        initialPosition = transform.parent.transform.position - new Vector3(0.0f, 0.0f, 4.0f);
        // -100 acts as a sentinel for an endless shake: the offset is applied but shakeTime is
        // never decremented.
        if (shakeTime == -100.0f)
        {
            Vector3 df = Random.insideUnitSphere * shakeIntensity;
            // Only the XY plane is disturbed; the offset z is cleared so the fixed 4-unit depth
            // offset is kept.
            df.z = 0.0f;
            transform.position = initialPosition + df;
        }
        else if (shakeTime > 0)
        {
            Vector3 df = Random.insideUnitSphere * shakeIntensity;
            df.z = 0.0f;
            transform.position = initialPosition + df;
            shakeTime -= Time.deltaTime;
        }
    }

    public void StartShake(float timer, float intensity)
    {
        shakeTime = timer;
        shakeIntensity = intensity;
    }
}
