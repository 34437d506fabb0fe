/*
 * Turns the first child of the first child of RenderTextureRoot about the vertical axis while the
 * button is dragged, and fires its own click event only for presses that were not drags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Tools/Examples/Spin With Mouse")]
public class SpinWithMouse : UIButton
{
    Transform target;

    /// <summary>
    /// Accumulates frame time while dragging. It is reset in OnDragOut and on each click.
    /// </summary>
    float timer;

    public float speed = 1f;

    float delay = 0.1f;

    [UnityEngine.Serialization.FormerlySerializedAs("onClick")][SerializeField]
    private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

    void Awake()
    {
        EventTriggerListener.Get(this.gameObject).onDrag = OnDrag;
        EventTriggerListener.Get(this.gameObject).onDragOut = OnDragOut;
        EventTriggerListener.Get(this.gameObject).onClick = OnClick;
    }

    void OnDragOut(GameObject go)
    {
        timer = 0;
    }

    void OnClick(GameObject go)
    {
        // Drag time above delay counts as a drag: 0.15 against 0.1 suppresses the click, while
        // 0.05 lets it fire.
        bool dragged = timer > delay;
        timer = 0;
        if (dragged) return;
        m_OnClick.Invoke();
    }

    void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine(GetModelRoot());
    }

    IEnumerator GetModelRoot()
    {
        // Drags during the 0.2-second wait do nothing because target is still null.
        yield return new WaitForSeconds(0.2f);
        target = GameObject.Find("RenderTextureRoot").transform;
    }
	void OnDrag(GameObject go, Vector2 delta)
    {
        timer += Time.deltaTime;
        if (target != null)
        {
            // Left-multiplying applies the turn in the parent's space; a delta.x of 20 at speed 1
            // turns it by -10 degrees.
            target.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.GetChild(0).GetChild(0).localRotation;
        }
    }

    [System.Serializable]
    public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
    {

    }
}
