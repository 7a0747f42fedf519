/*
 * Whenever the object is enabled, it slides in from 1000 units to the right of its start position,
 * easing each frame through Lerp.
 */
using UnityEngine;

public class SelectionsPanelLerp : MonoBehaviour
{
    bool startAnimation;
    float i;
    float rate = 0.5f;
    Vector3 pos;

    void Start()
    {
        pos = transform.position;
        transform.position = new Vector3(pos.x+1000, pos.y, 0);
    }

    void OnEnable()
    {
        i = 0;
        startAnimation = true;
    }

    void Update()
    {
        if (startAnimation)
        {
            i += Time.deltaTime * rate;
            // Lerps from the current position rather than the start, so movement slows near pos.
            // At rate 0.5, i reaches 1 after about 2 s and updates stop.
            transform.position = Vector3.Lerp(transform.position, pos, i);
            if (i >= 1)
            {
                startAnimation = false;
            }
        }
    }
}
