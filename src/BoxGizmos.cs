using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class BoxGizmos : MonoBehaviour
{
    public Color m_gizmosColor;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Draws the collider's box in the editor; centre is added unrotated and unscaled, so it only
    /// lines up on unrotated, unit-scale objects.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = m_gizmosColor;
        Gizmos.DrawCube(transform.position + GetComponent<BoxCollider>().center, GetComponent<BoxCollider>().size);
    }
}
