/*
 * Turns the first touch, or a left mouse click when there is no touch, into a swipe code and a
 * raycast, and keeps a low-pass filtered accelerometer reading for shake detection. When a touch
 * ends, the direction is classified from its start and end positions and the ray is cast from the
 * start position. The result goes to the hit object as OnObjectTouch, or to the main camera as
 * OnTitleModelTouch or OnScreenTouch. While m_bEnable is false, Update does nothing and
 * IsDeviceShaking returns false.
 */
using UnityEngine;

public class CheckInput : MonoBehaviour
{
    [HideInInspector]
    public bool m_bEnable = true;

    private int m_swipeDir = -1;
    public int m_lastSwipeDir = -1;
    private Touch m_beganTouch;
    private float m_distance;
    /// <summary>
    /// Minimum pixel distance between touch start and end for a full four-way swipe; shorter
    /// movements can only get the short codes 5 and 6.
    /// </summary>
    private float m_threshold = 70.0f;
    private float m_accelerometerUpdateInterval = 1.0f / 60.0f;
    private float m_lowPassKernelWidthInSeconds = 1.0f;
    private float m_shakeDetectionThreshold = 2.0f;
    private float m_lowPassFilterFactor;

    private Vector3 m_lowPassValue;
    private Vector3 m_acceleration;
    private Vector3 m_deltaAcceleration;

    // Use this for initialization
    void Start()
    {
        // Squared once here so IsDeviceShaking can compare it with sqrMagnitude without a square
        // root; 2.0 becomes 4.0.
        m_shakeDetectionThreshold *= m_shakeDetectionThreshold;

        // Per-frame blend weight for the low-pass filter: (1/60) / 1 ≈ 0.0167, so the filtered
        // value follows slow tilts but lags behind quick jolts. Seeding it with the current
        // acceleration stops the first frames from reading as a shake.
        m_lowPassFilterFactor = m_accelerometerUpdateInterval / m_lowPassKernelWidthInSeconds;
        m_lowPassValue = Input.acceleration;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_bEnable)
        {
            return;
        }

        CheckGesture();

        CheckInputAcceleration();
    }

    public void Enable()
    {
        m_bEnable = true;
    }

    public void Disable()
    {
        m_bEnable = false;
    }

    private bool m_bBegin;
    private Vector2 m_1stPressPos;
    private Vector2 m_2ndPressPos;
    private Vector2 m_currentSwipe;
    private bool m_bMove;
    private float m_moveTime;
    private Vector3 m_touchPoint;

    private void CheckGesture()
    {
        #region 觸控
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // The whole Touch struct is kept so the Ended phase can measure from where the
                    // finger first went down.
                    m_beganTouch = touch;
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Ended:
                    float deltaX = touch.position.x - m_beganTouch.position.x;
                    float deltaY = touch.position.y - m_beganTouch.position.y;
                    m_distance = Mathf.Sqrt((deltaX * deltaX) + (deltaY * deltaY));

                    // Codes 1 up, 2 down, 3 left and 4 right are chosen by the larger axis.
                    // Example: start (100,100) and end (20,110) give dx -80, dy 10 and a distance
                    // of about 80.6, which is over 70; the move is horizontal and negative, so the
                    // code is 3.
                    if (m_distance > m_threshold)
                    {
                        if (Mathf.Abs(deltaX) > Mathf.Abs(deltaY))
                        {
                            if (deltaX < 0.0f)
                            {
                                m_swipeDir = 3;
                            }
                            else
                            {
                                m_swipeDir = 4;
                            }
                        }
                        else
                        {
                            if (deltaY > 0.0f)
                            {
                                m_swipeDir = 1;
                            }
                            else
                            {
                                m_swipeDir = 2;
                            }
                        }
                    }
                    else if (m_distance > 0.0f)
                    {
                        if (Mathf.Abs(deltaY) > Mathf.Abs(deltaX))
                        {
                            if (deltaY > 0.0f && m_distance > 50.0f)
                            {
                                m_swipeDir = 5;
                            }
                            else
                            {
                                m_swipeDir = 6;
                            }
                        }
                    }
                    

                    // The ray is cast from where the touch began, so a swipe counts against the
                    // object the finger started on.
                    GameObject hit = RaycastCheck(new Vector3(m_beganTouch.position.x, m_beganTouch.position.y, 0.0f));
                    if (hit != null)
                    {
                        // No direction, a downward swipe and a short non-upward move on an object
                        // are all reported as 0, which MusicSwitch treats as a tap.
                        if (m_swipeDir == -1 || m_swipeDir == 2 || m_swipeDir == 6)
                        {
                            m_swipeDir = 0;
                        }

                        if(m_swipeDir != -1)
                        {
                            // x and y carry the world hit point stored by RaycastCheck; z carries
                            // the direction code.
                            Vector3 touchData = new Vector3(m_touchPoint.x, m_touchPoint.y, m_swipeDir);
                            hit.SendMessage("OnObjectTouch", touchData);
                        }
                    }

                    // The final code stays readable after the gesture, and m_swipeDir is reset so
                    // the next touch starts unclassified.
                    m_lastSwipeDir = m_swipeDir;
                    m_swipeDir = -1;

                    break;
            }            
        }
        else
        {
            // The mouse path fires when the button is pressed, not released, and always reports
            // code 0.
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                GameObject hit = RaycastCheck(Input.mousePosition);
                if (hit != null)
                {
                    Vector3 touchData = new Vector3(m_touchPoint.x, m_touchPoint.y, 0.0f);
                    hit.SendMessage("OnObjectTouch", touchData);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns the hit object only for an ordinary hit. A hit on an object tagged Player, or a
    /// miss, is passed to the main camera as a message and returns null, so the caller sends
    /// nothing more. Only layers selected by the bitmask 32 are tested.
    /// </summary>
    private GameObject RaycastCheck(Vector3 touchPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(touchPos);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 32))
        {
            if (hit.transform.gameObject.tag == "Player")
            {
                Camera.main.SendMessage("OnTitleModelTouch", hit.transform.gameObject.name);
                return null;
            }

            // Saved so the caller can pack it into the OnObjectTouch payload.
            m_touchPoint = hit.point;
            return hit.transform.gameObject;
        }

        Camera.main.SendMessage("OnScreenTouch", new Vector2(touchPos.x, touchPos.y));

        return null;
    }

    private void CheckInputAcceleration()
    {
        m_acceleration = Input.acceleration;
        // Example: with a filtered value of 0 and a sudden reading of 3 on one axis, the filtered
        // value becomes about 0.05 and the delta about 2.95. Its square, about 8.7, is over the
        // threshold of 4.
        m_lowPassValue = Vector3.Lerp(m_lowPassValue, m_acceleration, m_lowPassFilterFactor);
        m_deltaAcceleration = m_acceleration - m_lowPassValue;
    }

    public bool IsDeviceShaking()
    {
        if (m_bEnable)
        {
            // Both mouse buttons going down in the same frame also counts as a shake.
            if (m_deltaAcceleration.sqrMagnitude >= m_shakeDetectionThreshold ||
                (Input.GetKeyDown(KeyCode.Mouse0) && Input.GetKeyDown(KeyCode.Mouse1)))
            {
                return true;
            }
        }

        return false;
    }
}
