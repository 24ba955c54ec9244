/*
 * Shows or hides this object's sprite as a tinted overlay with a chosen opacity and draw order.
 */
using UnityEngine;

public class DarkScreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// alpha is on a 0–255 scale and is converted to 0–1 (128 gives about 0.50). Values outside
    /// that range return without showing anything, and the sprite's RGB is kept.
    /// </summary>
    public void Enable(float alpha = 128, int sortingOrder = 59)
    {
        if (alpha < 0.0f || alpha > 255.0f)
        {
            return;
        }

        renderer.enabled = true;

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha / 255.0f);
        spriteRenderer.sortingOrder = sortingOrder;
    }

    public void Disable()
    {
        renderer.enabled = false;
    }
}
