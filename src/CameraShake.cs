/*
 * Jitters the camera's local position for a set time, then snaps it back; other scripts start a
 * shake by calling ShakeCamera, and Update counts the shake down.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float shakeDuration = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    private Vector3 originalPos;

    void Awake()
    {
        originalPos = transform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            // Each frame picks a new random offset within radius shakeAmount around the position
            // saved in Awake.
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = originalPos;
        }
    }


    //バイブレーションのパフォーマンス調整できるように
    public void ShakeCamera(float shakePower, float shakeTime)
    {
        shakeDuration = shakeTime;
        shakeAmount = shakePower;
    }
}
