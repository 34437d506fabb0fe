/*
 * A button with a child named "Img" used as a dot marker, shown or hidden through ShowAndHide.
 * OnCreate builds that child with a sprite from the sprite holder when it is missing.
 */
using UnityEngine;
using UGUI;
using UnityEngine.UI;

public class UIButtonDot2 : UIButton
{
    const string ImgName = "Img";
    public UIButtonDot2() { }
    #region override base

    protected override void OnCreate()
    {
        base.OnCreate();
        Transform imgT = transform.Find(ImgName);
        if (imgT == null)
        {
            imgT = new GameObject(ImgName).transform;
            // SetParent keeps world values by default, so the local scale and position set
            // afterwards are what place the dot at (30, 30).
            imgT.SetParent(transform);
            imgT.localScale = Vector3.one;
            imgT.localPosition = new Vector3(30, 30, 0);
            Image img = Tools.AddMissingComponent<Image>(imgT.gameObject);
            img.sprite = ObjectLoader.GetSpriteBySpriteHolder("Image/TDIcons/RedDot");
            img.SetNativeSize();
        }
    }

    protected override bool OnInit()
    {
        return base.OnInit();
    }
    #endregion

    public void ShowAndHide(bool flag)
    {
        // The child is looked up again on each call rather than cached. If it is missing, an error
        // is logged and nothing changes.
        Transform imgT = transform.Find(ImgName);
        if (imgT != null)
        {
            imgT.gameObject.SetActive(flag);
        }
        else
        {
            Logger.Error("not found dot");
        }
    }
}
