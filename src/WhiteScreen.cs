using UnityEngine;

public class WhiteScreen : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	public void Enable(float alpha = 128, int sortingOrder = 79)
	{
		// Alpha is taken on a 0 to 255 scale; values outside it leave the overlay unchanged.
		if (alpha < 0 || alpha > 255)
		{
			return;
		}
	
		renderer.enabled = true;
		SpriteRenderer r = GetComponent<SpriteRenderer>();
		// Keeps the existing colour and sets only alpha; the default 128 gives about 50 percent
		// opacity.
		r.color = new Color(r.color.r, r.color.g, r.color.b, alpha/255.0f);
		r.sortingOrder = sortingOrder;
	}

	public void Disable()
	{
		renderer.enabled = false;
	}
}
