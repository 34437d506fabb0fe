/*
 * Drives a filled Image and a handle as a slider: Start picks the fill method and origin from
 * m_Direction, and SetValue sets the fill amount and moves the handle along the slide area's width
 * or height to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISlider : MonoBehaviour {
    enum Direction
    {
        Right = 0,
        Left = 1,
        Top = 2,
        Bottom = 3,
    }
    [SerializeField]
    RectTransform Handle;
    [SerializeField]
    RectTransform HandleSlideArea;
    [SerializeField]
    Image Fill;
    [SerializeField]
    Direction m_Direction = Direction.Right;

	// Use this for initialization
	void Start () {
        // Horizontal origin 1 is the right edge and 0 the left; vertical origin 1 is the top and 0
        // the bottom, so each direction fills from the side it names.
        Fill.type = Image.Type.Filled;
        switch (m_Direction) 
        {
        case Direction.Right:
            Fill.fillMethod = Image.FillMethod.Horizontal;
            Fill.fillOrigin = 1;
            break;
        case Direction.Left:
            Fill.fillMethod = Image.FillMethod.Horizontal;
            Fill.fillOrigin = 0;
            break;
        case Direction.Top:
            Fill.fillMethod = Image.FillMethod.Vertical;
            Fill.fillOrigin = 1;
            break;
        case Direction.Bottom:
            Fill.fillMethod = Image.FillMethod.Vertical;
            Fill.fillOrigin = 0;
            break;
            default:
            break;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        SetHandlePosition();
	}

    private void SetHandlePosition()
    {
        
    }

    public void SetValue(float value)
    {
        if (Handle == null || HandleSlideArea == null || Fill == null)
        {
            return;
        }
        // The handle below is placed from Fill.fillAmount as read back, which Image clamps to 0–1,
        // so the handle stays within the slide area.
        Fill.fillAmount = value;

        switch (m_Direction) 
        {
        case Direction.Right:
            // Right places the handle at width × (1 − fill): a 200-wide area at fill 0.25 puts it
            // at x 150, where Left would give 50.
            Handle.anchoredPosition3D = new Vector3(HandleSlideArea.sizeDelta.x * (1 - Fill.fillAmount), Handle.anchoredPosition3D.y, 0);
            break;
        case Direction.Left:
            Handle.anchoredPosition3D = new Vector3(HandleSlideArea.sizeDelta.x * (Fill.fillAmount), Handle.anchoredPosition3D.y, 0);
            break;
        case Direction.Top:
            Handle.anchoredPosition3D = new Vector3(Handle.anchoredPosition3D.x, HandleSlideArea.sizeDelta.y * (1 - Fill.fillAmount), 0);
            break;
        case Direction.Bottom:
            Handle.anchoredPosition3D = new Vector3(Handle.anchoredPosition3D.x, HandleSlideArea.sizeDelta.y * (Fill.fillAmount), 0);
            break;
        default:
            break;
        }
        
        
    }
}
