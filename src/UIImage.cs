/*
 * Wraps the Image component on the same GameObject, which OnCreate fetches. The setters need
 * OnCreate to have run, or _image is still null.
 */
using UnityEngine;
using UnityEngine.UI;
using UGUI;

public class UIImage : UIElement
{
    Image _image;
    Sprite sprite;

    public Image image { get { return _image; } }

    protected override void OnCreate()
    {
        base.OnCreate();
        _image = GetComponent<Image>();
    }

    public virtual void SetColor(Color color)
    {
        _image.color = color;
    }

    public virtual void SetSprit(Sprite sp)
    {
        // overrideSprite takes precedence over Image.sprite when drawing, without replacing the
        // sprite field.
        _image.overrideSprite = sp;
    }

    public virtual void ResetSize()
    {
        _image.SetNativeSize();
    }
}
