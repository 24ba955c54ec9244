/// <summary>
/// Gesture codes that CheckInput sends with OnObjectTouch.
/// </summary>
public enum Swipe
{
    Tap = 0
}
