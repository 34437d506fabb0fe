/*
 * Turns a button into a dot with an icon child named "Img" and a background that shows one of two
 * sprites, chosen by mode. OnCreate finds the child's Image and the background Image on this
 * object. Refresh can then set both by loading sprites by path.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIButtonDot : UIButton
{
	private const string ImgName = "Img";
	public Transform ChildImg = null;
    public Image ImgSpirte = null;
    public Image BGSprite = null;
    public UIButtonDotMode ButtonMode { get; set; }

    protected override void OnCreate()
	{
		base.OnCreate();
        // The icon must sit in a direct child named "Img"; Transform.Find searches by name under
        // this transform.
        ChildImg = this.transform.Find(ImgName);
        BGSprite = this.GetComponent<Image>();
        if (ChildImg == null)
		{
			Debug.LogError("UIImageDot Havn't Img Name");
		}

        ImgSpirte = ChildImg.GetComponent(typeof(Image)) as Image;
        if (ImgSpirte == null)
        {
            Debug.LogError("UIImageDot Havn't Image Component");
        }
    }

	protected override bool OnInit()
	{
		return base.OnInit();
	}

    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();
    }

    /// <summary>
    /// The icon is swapped only when the child, its Image and the loaded sprite all exist, so a
    /// failed load keeps the old icon. UIButtonDotMode.Get gives the yellow background and any
    /// other mode the blue one.
    /// </summary>
    public void Refresh(string str_path, UIButtonDotMode mode = UIButtonDotMode.Using)
    {
        ButtonMode = mode;
        var sprite = ObjectLoader.GetSpriteBySpriteHolder(str_path);
        if(ChildImg != null && ImgSpirte != null && sprite != null)
        {
            // overrideSprite takes precedence over the Image's assigned sprite.
            ImgSpirte.overrideSprite = sprite;
        }
        if(mode == UIButtonDotMode.Get)
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgYellow");
        }
        else
        {
            BGSprite.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder("Image/CommonIcon/btnBgBlue");
        }
    }
}
