/*
 * Bobs the object around its starting position on a sine wave while isActive is true.
 */
using UnityEngine;

public class FloaterCtrl : MonoBehaviour
{

    private float unique;
    public float frequency = 0.1f;
    public bool isActive = true;
    private Vector3 posOffset = new Vector3();
    private Vector3 tempPos = new Vector3();

    // Use this for initialization
    void Start()
    {
        posOffset = transform.position;
        // A random per-object rate keeps items out of step.
        unique = Random.Range(0.5f, 0.6f);
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive)
        {
            tempPos = posOffset;
            // The amplitude is 1/8 unit; with unique 0.5 and frequency 0.1 the rate is 0.6 rad/s,
            // about a 10.5 s period.
            tempPos.y += Mathf.Sin(Time.fixedTime * unique * 12 * frequency) / 8;
            transform.position = tempPos;
        }
    }
}
