/// <summary>
/// Told by PlayerControlManager of each swipe gesture.
/// </summary>
public interface IGesture
{
    void onDoGesture(EGestureType gesture);
}
