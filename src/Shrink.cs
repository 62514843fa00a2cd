/*
 * Pulses the object's x and y scale every frame, flipping the growth sign once x passes maxScale.x
 * or drops below minScale.x, so it keeps growing and shrinking.
 */
using UnityEngine;

public class Shrink : MonoBehaviour
{
    public Vector3 minScale;
    public Vector3 maxScale;
    public float speed;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The two-argument Vector3 has z of zero, so depth scale never changes.
        transform.localScale = transform.localScale + new Vector3(speed, speed) * Time.deltaTime;
        if (transform.localScale.x > maxScale.x)
        {
            speed = -Mathf.Abs(speed);
        }
        if (transform.localScale.x < minScale.x)
        {
            speed = Mathf.Abs(speed);
        }
    }
}
