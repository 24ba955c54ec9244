using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Face();
    }

    /// <summary>
    /// Points the object's forward at the camera, then spins half a turn so its front faces the
    /// camera.
    /// </summary>
    private void Face()
    {
        transform.LookAt(Camera.main.transform, Camera.main.transform.up);
        transform.Rotate(Vector3.up * 180);
    }
}
