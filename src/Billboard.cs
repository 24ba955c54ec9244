/*
 * Keeps this object floating at a fixed spot in front of the main camera every frame, and records
 * the latest touch that CheckInput reports on it through OnObjectTouch.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    [HideInInspector]
    public int m_touchSwipeDir = -1;
    [HideInInspector]
    public Vector2 m_touchPos = Vector2.zero;

    public float m_forwardRatio = 1.0f;
    public float m_upRatio = 0.32f;
    public float m_rightRatio = -0.75f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        FaceCamera();
    }

    /// <summary>
    /// Placing the object on the camera's forward axis and turning it 180° after LookAt gives it
    /// the camera's own rotation. The up offset (0.32) and the negative right offset (-0.75) then
    /// move it up and to the left in view.
    /// </summary>
    private void FaceCamera()
    {
        transform.position = Camera.main.transform.position + Camera.main.transform.forward * m_forwardRatio;
        transform.LookAt(Camera.main.transform, Camera.main.transform.up);
        transform.Rotate(Vector3.up * 180);
        transform.position += transform.up * m_upRatio + transform.right * m_rightRatio;
    }

    private void OnObjectTouch(Vector3 touchData)
    {
        m_touchSwipeDir = (int)touchData.z;
        m_touchPos.x = touchData.x;
        m_touchPos.y = touchData.y;
    }
}
