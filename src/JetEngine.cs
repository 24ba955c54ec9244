/*
 * Draws a two-point line from m_startPos to m_endPos and animates it. While on, the end point
 * eases out to its original local position; while off, it eases back toward the start; the texture
 * on the second material scrolls along the line. StartJet must come after Start, which caches the
 * extended end position and hides the line.
 */
using UnityEngine;

public class JetEngine : MonoBehaviour
{
    private LineRenderer m_lineRenderer;

    public Transform m_startPos;
    public Transform m_endPos;
    private float m_uOffset;
    private Vector3 m_endPos2;

    private bool m_bJet;
    private bool m_bJetOn;

    private float m_jetSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {
        m_lineRenderer = GetComponent<LineRenderer>();
        // The end point's starting local position is taken as the fully extended target.
        m_endPos2 = m_endPos.localPosition;

        EndJet();
    }

    // Update is called once per frame
    void Update()
    {
        Jet();
    }

    public void StartJet()
    {
        m_bJet = true;

        m_lineRenderer.enabled = true;
        m_uOffset = 0.0f;
        // Collapsing the end onto the start makes the jet grow out from zero length.
        m_endPos.localPosition = m_startPos.localPosition;

        TurnOn();
    }

    public void EndJet()
    {
        m_bJet = false;

        m_lineRenderer.enabled = false;
    }

    private void Jet()
    {
        if (!m_bJet)
        {
            return;
        }

        if (m_bJetOn)
        {
            // The blend factor deltaTime*0.5 is about 0.008 per frame at 60 fps, so the end
            // approaches its target slowly and never quite reaches it.
            m_endPos.localPosition = Vector3.Lerp(m_endPos.localPosition, m_endPos2, Time.deltaTime * m_jetSpeed);
        }
        else
        {
            m_endPos.localPosition = Vector3.Lerp(m_endPos.localPosition, m_startPos.localPosition, Time.deltaTime * m_jetSpeed);
        }

        m_lineRenderer.SetPosition(0, m_startPos.position);
        m_lineRenderer.SetPosition(1, m_endPos.position);
        // Scrolls at 2 texture units per second. Adding 10 when the offset drops below -10 keeps
        // it small, and a whole-number shift leaves a repeating texture looking the same.
        m_uOffset -= Time.deltaTime * m_jetSpeed * 4;
        if (m_uOffset < -10.0f)
        {
            m_uOffset += 10.0f;
        }
        // sharedMaterials changes the material asset used by every renderer that shares it, and
        // index 1 needs the renderer to have at least two materials.
        m_lineRenderer.sharedMaterials[1].SetTextureOffset("_MainTex", new Vector2(m_uOffset, 0f));
    }

    public void TurnOn()
    {
        m_bJetOn = true;
    }

    public void TurnOff()
    {
        m_bJetOn = false;
    }
}
