/*
 * Starts dropping the platform once a collider tagged Player enters its trigger, and keeps it
 * falling faster and faster from then on.
 */
using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    private bool m_bFalling;
    private float m_fallSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_bFalling)
        {
            // m_fallSpeed is a per-frame step that grows by deltaTime/20 each frame; after one
            // second at 60 fps it is 0.05 units per frame.
            m_fallSpeed += Time.deltaTime / 20.0f;
            transform.position = new Vector3(transform.position.x, transform.position.y - m_fallSpeed, transform.position.z);
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == "Player")
        {
            m_bFalling = true;
        }
    }
}
