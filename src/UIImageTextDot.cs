/*
 * Shows a prop icon and its name-with-count label, toggles a "Give" marker, and plays a creation
 * effect whose particle system is then stepped by hand. OnCreate must run before refresh, because
 * refresh uses the child references that OnCreate caches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIImageTextDot : UIImage
{
    public Image conImg;
    public Text tfText;
    private const string TextName = "Text";
    public UIBoxBase uiBoxBase;
	public int EffectTfID = 0;
	public Transform EffectTf;
    public EffectSometing effSomething1=new EffectSometing();
	public Transform Give;
	
    protected override void OnCreate()
    {
        base.OnCreate();

        conImg = transform.Find("conImg").GetComponent<Image>();
        tfText = transform.Find(TextName).GetComponent<Text>();
		EffectTf = transform.Find ("Effect");
		Give = transform.Find ("Give");
    }

    public void refresh(string pathImg,int propID ,string count,bool showTxt = true, bool isGive=false, UIBoxBase xBoxBase=null)
    {
        conImg.overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(pathImg+propID);

        conImg.gameObject.SetActive(true);
        // propID is both the sprite name suffix and the prop config key; count "3" shows the
        // prop's name followed by "x3".
        tfText.text = ConfigDataT<TDPropData>.dataMap[propID].name + "x" + count;
        uiBoxBase = xBoxBase;
        // The coroutine runs on GameInterface.Instance rather than on this object, and each
        // refresh starts a new effect that replaces effSomething1.
        GameInterface.Instance.StartCoroutine(StartMethod (0.0f));
		Give.gameObject.SetActive(isGive);
    }

    void Update()
    {      
        if (Application.loadedLevelName == "GameScreen")
        {
			// Simulate with unscaled time advances the particles regardless of Time.timeScale, but
			// only while the GameScreen scene is loaded.
			if(effSomething1.pSystem!=null)
            effSomething1.pSystem.Simulate ( Time.unscaledDeltaTime, true, false);           
        }
    }

    IEnumerator StartMethod(float clipLength)
    {
        //播放创建特效
        yield return new WaitForSeconds(clipLength);
	    effSomething1=MiscUIAnimationManager.Instance.PlayEffect (EffectTf, "Prefabs/Effects/40088", new Vector3(1, 1, 1),  uiBoxBase,true);
		EffectTfID=effSomething1.EffectID;

    }
}
