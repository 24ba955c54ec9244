/*
 * Runs the model-selection screen. Models stand on a circle with the selected one in the front
 * slot, and left or right screen touches turn the ring by one slot. Touching the front model, if
 * it is unlocked, confirms it and loads the first game level after a short delay. Awake loads
 * saved data through Global.ReadData before Start reads the unlock flags, and
 * Global.m_currentModelNo keeps the selection across scenes.
 */
using UnityEngine;

public class MainTitle : MonoBehaviour
{
    public GameObject[] m_models;
    private float[] m_modelAngles;
    private Vector3[] m_modelPositions;
    private bool m_bTurn;
    private bool m_bTurnRight;

    private int m_branch;
    private int m_toRoleIndex;
    private bool m_bRotateStage;
    private float m_rotateStageRight;
    private float m_rotateStageAngle;

    #region 輸入

    private bool m_bScreenTouch;
    private Vector2 m_screenTouchPos;

    #endregion

    #region 音效

    private SoundEffects m_soundEffects;
    private Music m_music;

    #endregion

    private bool m_bConfirmed;
    private float m_confirmedDelay;

    // Use this for initialization
    #region 初始化
    void Awake()
    {
        m_soundEffects = GameObject.Find("SoundEffects").GetComponent<SoundEffects>();
        m_music = GameObject.Find("Music").GetComponent<Music>();

        // Must run before Start, which reads Global.m_modelUnlocks to pick each model's animation.
        Global.ReadData();
    }

    void Start()
    {
        m_modelAngles = new float[m_models.Length];
        m_modelPositions = new Vector3[m_models.Length];

        float angleGap = 360.0f / m_models.Length;
        for (int i = 0; i < m_models.Length; i++)
        {
            // Slots are spaced evenly clockwise from -90°. With 3 models the gap is 120° and the
            // angles are -90, -210 and -330; slot 0 at -90° sits at (0, 0.24, -1.6).
            m_modelAngles[i] = (-angleGap) * i - 90.0f;
            m_modelPositions[i] = PositionOnCircle(m_modelAngles[i]);

            Animator animator = m_models[i].GetComponent<Animator>();

            if (Global.m_modelUnlocks[i] == 0)
            {
                animator.Play("stand-02", -1, 0);
            }
            else
            {
                animator.Play("02_Basic Walk", -1, 0);
            }
        }

        PositionModels();

        Global.GetAdsCount();

        m_music.Play();
    }
#endregion

    // Update is called once per frame
    void Update()
    {
        RotateStage();
        Confirmed();
    }

    /// <summary>
    /// Maps an angle in degrees to a point on a horizontal circle of radius 1.6 at height 0.24.
    /// </summary>
    private Vector3 PositionOnCircle(float angle)
    {
        float radius = 1.6f;

        float x = radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = 0.24f;
        float z = radius * Mathf.Sin(angle * Mathf.Deg2Rad);

        return new Vector3(x, y, z);
    }

    private void PositionModels()
    {
        // Slot i gets model (m_currentModelNo + i) mod count, so the selected model is always in
        // slot 0. Each model looks at a point 1.1 times farther out along its own radius, so it
        // faces away from the centre.
        int index = Global.m_currentModelNo;
        for (int i = 0; i < m_models.Length; i++)
        {
            m_models[index].transform.position = m_modelPositions[i];
            m_models[index].transform.LookAt(new Vector3(m_modelPositions[i].x * 1.1f, m_modelPositions[i].y, m_modelPositions[i].z * 1.1f));
            index++;
            if (index == m_models.Length)
            {
                index = 0;
            }
        }
    }

    private void StartRotateStage(bool bRight)
    {
        if (m_bRotateStage)
        {
            return;
        }

        m_bRotateStage = true;

        if (bRight)
        {
            // -1 turns the ring so the angles decrease; a right-half touch uses it, and a
            // left-half touch uses +1.
            m_rotateStageRight = -1.0f;
        }
        else
        {
            m_rotateStageRight = 1.0f;
        }
        m_rotateStageAngle = 0.0f;
    }

    private void EndRotateStage()
    {
        m_bRotateStage = false;

        // With -1, each model moves on to the next slot, so slot 0 is taken by the model one index
        // below the selection; selection 0 of 3 becomes 2. With +1, the selection advances and
        // wraps.
        if (m_rotateStageRight == -1.0f)
        {
            Global.m_currentModelNo--;
            if (Global.m_currentModelNo < 0)
            {
                Global.m_currentModelNo = m_models.Length - 1;
            }
        }
        else
        {
            Global.m_currentModelNo++;
            if (Global.m_currentModelNo == m_models.Length)
            {
                Global.m_currentModelNo = 0;
            }
        }

        PositionModels();
    }

    private void RotateStage()
    {
        if (!m_bRotateStage)
        {
            return;
        }

        float stageTurnSpeed = 100.0f;

        m_rotateStageAngle += stageTurnSpeed * Time.deltaTime;
        // The turn ends after one slot gap; at 100° per second, 3 models (120°) take 1.2 s.
        // EndRotateStage then snaps every model to its exact slot.
        if (m_rotateStageAngle >= 360.0f / m_models.Length)
        {
            EndRotateStage();
        }
        else
        {
            int index = Global.m_currentModelNo;
            for (int i = 0; i < m_models.Length; i++)
            {
                // The angles are offsets from the slot angles, using the same slot-to-model
                // mapping as PositionModels.
                float angle = m_modelAngles[i] + m_rotateStageAngle * m_rotateStageRight;

                m_models[index].transform.position = PositionOnCircle(angle);
                m_models[index].transform.LookAt(new Vector3(m_models[index].transform.position.x * 1.1f, m_models[index].transform.position.y, m_models[index].transform.position.z * 1.1f));

                index++;
                if (index == m_models.Length)
                {
                    index = 0;
                }
            }
        }
    }

    private void OnScreenTouch(Vector2 pos)
    {
        // Input is ignored once a model has been confirmed.
        if (m_bConfirmed) { return; }

        m_bScreenTouch = true;
        m_screenTouchPos = pos;

        if (m_screenTouchPos.x < Screen.width / 2.0f)
        {
            // The click plays only when a turn will actually start, since StartRotateStage ignores
            // touches during a turn.
            if (!m_bRotateStage)
            {
                m_soundEffects.Play_ButtonPressed();
            }

            StartRotateStage(false);
        }
        else if (m_screenTouchPos.x > Screen.width / 2.0f)
        {
            if (!m_bRotateStage)
            {
                m_soundEffects.Play_ButtonPressed();
            }

            StartRotateStage(true);
        }
    }

    private void OnTitleModelTouch(string name)
    {
        if (m_bConfirmed) { return; }

        if (!m_bRotateStage)
        {
            // Only the front model counts: the touched object's name must match the listed name of
            // the current selection, and its unlock flag must be 1.
            if (Global.m_ModelNames[Global.m_currentModelNo] == name)
            {
                if (Global.m_modelUnlocks[Global.m_currentModelNo] == 1)
                {
                    m_soundEffects.Play_ButtonConfirmed();

                    StartConfirmed();
                }
            }
        }
    }

    private void StartConfirmed()
    {
        m_bConfirmed = true;
        m_confirmedDelay = 0.2f;
    }

    private void Confirmed()
    {
        if (!m_bConfirmed)
        {
            return;
        }

        // Counts down 0.2 s from StartConfirmed, then selects level 1 and loads the scene at that
        // build index.
        if ((m_confirmedDelay -= Time.deltaTime) <= 0.0f)
        {
            Global.m_currentGameLevel = 1;
            Application.LoadLevel(Global.m_currentGameLevel);
        }
    }
}
