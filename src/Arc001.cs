using UnityEngine;

/// <summary>
/// Turns on the child named "JetEngine" at start; Find throws if that child is missing.
/// </summary>
public class Arc001 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.Find("JetEngine").gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
