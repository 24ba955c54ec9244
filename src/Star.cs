using UnityEngine;

public class Star : MonoBehaviour
{
    // Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		// Spins about the up axis at 100 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.up * 100 * Time.deltaTime);
	}
}
