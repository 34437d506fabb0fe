/// <summary>
/// Pauses game time while shown and resumes it once hidden.
/// </summary>
public class PaymentPanel : UIBoxBase {
    protected override void OnShow() {
        base.OnShow();
        TimeManager.Instance.GamePause();
    }

    protected override void OnHide() {
        base.OnHide();
        TimeManager.Instance.GameResume();
    }
}
