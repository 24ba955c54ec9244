/*
 * Toggles the global sound-effects setting when this object is touched. The X sprite is shown
 * while effects are off, and the confirm sound plays after toggling.
 */
using UnityEngine;

public class SoundEffectsSwitch : MonoBehaviour
{
	public SpriteRenderer m_rendererX;
	
	public SoundEffects m_soundEffects;

	[HideInInspector]
	public int m_touchSwipeDir = -1;

	[HideInInspector]
	public Vector2 m_touchPos = Vector2.zero;

	// Use this for initialization
	void Start ()
	{
		m_rendererX.enabled = !Global.m_bSoundEffects;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Direction 0 triggers the toggle. Resetting to -1 each frame makes one touch toggle only
		// once.
		if (m_touchSwipeDir == 0)
		{
			Global.m_bSoundEffects = !Global.m_bSoundEffects;
			m_rendererX.enabled = !Global.m_bSoundEffects;

			m_soundEffects.Play_ButtonConfirmed ();
		}
		m_touchSwipeDir = -1;
	}

	void OnObjectTouch (Vector3 touchData)
	{
		// touchData packs the touch position in x and y and the swipe direction in z.
		m_touchSwipeDir = (int)touchData.z;
		m_touchPos.x = touchData.x;
		m_touchPos.y = touchData.y;
	}
}
