using UnityEngine;
using System;

public class Screenshot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Mouse1))
		{
			Take ();
		}
	}

	public void Take ()
	{
		// Clock ticks in the name keep each capture's file name distinct.
		string fileName = "Screenshot" + System.DateTime.Now.Ticks.ToString () + ".png";
		Application.CaptureScreenshot ("F:/3D Study/MyUnity/ScreenshotOnPC/TopHottestModels/" + fileName);
	}
}
