/*
 * Pushes a transform sideways by shakeAmount while shakeDuration is positive, then snaps it back
 * to the position recorded when the component was enabled. A shake starts when shakeDuration is
 * set above 0, and right picks the side.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public Transform camTransform;
    public float shakeAmount = 0.7f;
    public float shakeDuration;
    public float decreaseFactor = 1.0f;
    public bool right;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        // The offset is constant, not oscillating. With shakeDuration 0.5 and decreaseFactor 1,
        // the transform stays offset for about 0.5 seconds.
        if (shakeDuration > 0)
        {
            if (right == true)
            {
                camTransform.localPosition = originalPos + Vector3.right * shakeAmount;
            }
            else
            {
                camTransform.localPosition = originalPos + Vector3.left * shakeAmount;
            }
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // Clears any negative remainder, so the next shake starts from exactly the value that
            // is set.
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
