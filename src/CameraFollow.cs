/*
 * Eases the camera toward a point above and ahead of the target, measured in the target's own
 * frame, and turns the camera to look at the target; following and looking can each be switched
 * off.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform m_target;
    private float m_distance = 3.0f;
    private float m_height = 1.0f;
    private float m_positionSpeed = 5.0f;
    private float m_rotationSpeed = 10.0f;
    private bool m_bFollow = true;
    private bool m_bLookAt = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_bFollow)
        {
            // Position stops updating while the target is below y = 0, so the camera stays where
            // it is and only keeps turning to watch the target fall.
            if (m_target.position.y >= 0.0f)
            {
                // Local (0, 1, 3) is 1 unit along the target's up and 3 along its forward. The
                // blend factor deltaTime*5 is about 0.083 per frame at 60 fps.
                Vector3 wantedPosition = m_target.TransformPoint(0, m_height, m_distance);
                transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * m_positionSpeed);
            }
        }

        if (m_bLookAt)
        {
            // Aims 0.3 units above the target along its up axis and uses the target's up as the
            // camera's up.
            Quaternion wantedRotation = Quaternion.LookRotation(m_target.position - transform.position + m_target.up * 0.3f, m_target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * m_rotationSpeed);
        }
    }

    public void TurnOnFollow()
    {
        m_bFollow = true;
    }

    public void TurnOffFollow()
    {
        m_bFollow = false;
    }

    public void TurnOnLookAt()
    {
        m_bLookAt = true;
    }

    public void TurnOffLookAt()
    {
        m_bLookAt = false;
    }
}
