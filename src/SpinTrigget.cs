/// <summary>
/// Turns press and drag events into calls on OnClick and OnRotate.
/// </summary>
public class SpinTrigget : UnityEngine.MonoBehaviour {

   private bool pressState;
   public SpinWithMouse Spin;
   public UnityEngine.GameObject loadGo;
   public string Fz;

   public SpinTrigget()
   {
   }

    private void OnPress(bool state)
    {
        // Repeated reports of the same press state are ignored, so OnClick runs once per change to
        // pressed and never on release.
        if (pressState != state)
        {
            pressState = state;
            if (state == true)
                OnClick();
        }
    }
    private void OnDragStart()
    {
        OnRotate(true);
    }
    private void OnDragEnd()
    {
        OnRotate(false);
    }

    private void Awake()
    {

    }
    private void Start()
    {

    }

    public void OnRotate(bool state)
    {
    }

    public void OnClick()
    {
        
    }
}
