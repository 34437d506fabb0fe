/*
 * Spawns short-lived UI effects from prefabs loaded through ObjectLoader: a bonus "+score" text, a
 * score text, particle effects, and a pooled prop-reward icon that tweens on the game panel. It
 * also tweens an object toward the canvas position of a world point. Most helpers are static;
 * instances exist so MiscUIAnimationManager can keep the spawned object in obscore and its id in
 * pId for later destruction. Spawned objects are parented under the given transform and, unless
 * looping, destroyed after a tween or particle duration or a fixed default.
 */
using UnityEngine;
using UGUI;
using System;
using UnityEngine.UI;


///<summary>
///描述：动画控制器
/// </summary>
public class MiscUIAnimation
{
    /// <summary>
    /// Set by EffectPlay to the spawned effect; MiscUIAnimationManager.StopEffect destroys it
    /// through this field when asked for this instance's id.
    /// </summary>
    public GameObject obscore;

    int mId = 0;

    public static void HPAnimationShow(GameObject WaveObject, Vector3 worldPos) 
    {

        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        Debug.LogError("Screen.width=" + Screen.width + " Screen.height=" + Screen.height);
        CanvasScaler cas = GameObject.Find("Canvas").gameObject.GetComponent<CanvasScaler>();
        // Uses the screen size against the reference resolution, weighted by the match value.
        // The int divided by a float is a float division.
        float scaleFactor = screenWidth / cas.referenceResolution.x * (1 - cas.matchWidthOrHeight) + screenHeight / cas.referenceResolution.y * cas.matchWidthOrHeight;
        // The screen point is divided by the scale factor to get canvas units, and y is negated.
        // At 1920x1080 against a 1280x720 reference with match 0.5 the factor is 1.5, so screen
        // point (960, 540) becomes (640, -360, 0).
        Vector2 pos = RectTransformUtility.WorldToScreenPoint(CameraManager.Instance.pMainCamera.pCamera, worldPos);
        
        Vector3 canvasPos = new Vector3(pos.x / scaleFactor, -pos.y / scaleFactor, 0);

        UITweenPosition.Begin(WaveObject, 1, canvasPos, Vector3.zero);
    }

    /// <summary>
    /// 加分广告
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="score"></param>
    /// <param name="prefabObject"></param>
    public static void BounsFontShow(Transform parent, int score = 5,string prefabObject = null)
    {
        
        GameObject obscore;
        ResGameObject rgo = ObjectLoader.LoadGameObject(prefabObject);
        // Lifetime defaults to 1 second and is replaced by BounsChild's tween duration when the
        // BounsChild/BounsTxt text exists; if the prefab fails to load, nothing is spawned.
        float time = 1f;
        if(rgo != null)
        {
            obscore = GameObject.Instantiate<GameObject>(rgo.pPrefab);
            obscore.name = "BounsOB";
            obscore.SetActive(true);
            // The loaded handle is released right after instantiating, and only the instance is
            // used from here on.
            rgo.Destroy();

            obscore.transform.SetParent(parent);
            obscore.transform.localScale = Vector3.one;
            obscore.transform.localPosition = Vector3.zero;
            obscore.transform.localRotation = Quaternion.identity;

            Transform txtTF = obscore.transform.Find("BounsChild/BounsTxt");

            if (txtTF)
            {
                txtTF.GetComponent<Text>().text = "+" + score.ToString();
                UITweenPosition uitp = obscore.transform.Find("BounsChild").GetComponent<UITweenPosition>();
                if (uitp)
                {
                    time = uitp.duration;
                }
                
            }

            GameObject.Destroy(obscore, time);
        }

    }
//////////////////////////////////////////////////
/// <summary>
/// 加分数字
/// </summary>
/// <param name="tf"></param>
/// <param name="str"></param>
/// <param name="prefabObject"></param>
    public static void UpdateScoreShow(Transform tf, string str, string prefabObject = null)
    {

        GameObject obscore;
        ResGameObject rgo = ObjectLoader.LoadGameObject(prefabObject, false);
        // Same pattern with a 3 second default, with the text and the tween both on the GameScore
        // child and the instance placed 3 units above the parent's origin.
        float time = 3;
        if (rgo != null)
        {
            obscore = GameObject.Instantiate<GameObject>(rgo.pPrefab);
            obscore.name = "ObScore";
            obscore.SetActive(true);
            rgo.Destroy();
            obscore.transform.SetParent(tf);
            obscore.transform.localPosition = Vector3.up * 3;
            obscore.transform.localScale = Vector3.one;
            obscore.transform.localRotation = Quaternion.identity;

            Transform txtTF = obscore.transform.Find("GameScore");

            if (txtTF)
            {
                txtTF.GetComponent<Text>().text = str;
                UITweenPosition uitp = txtTF.GetComponent<UITweenPosition>();
                if (uitp)
                {
                    time = uitp.duration;
                }

            }

            GameObject.Destroy(obscore,time);
        }
    }
//////////////////////////////////////////////////

    public static float EffectStaticPlay(Transform tf,string Path,Vector3 scale,UIBoxBase uiBoxBase = null)
    {
        // The name is the text after the last '/', so "Effects/UI/Glow" gives "Glow"; with no '/',
        // LastIndexOf returns -1 and the whole path is kept.
        string objectName = Path.Substring(Path.LastIndexOf('/') + 1, Path.Length - Path.LastIndexOf('/') - 1);
        GameObject effectObj;
        ResGameObject rgo = ObjectLoader.LoadGameObject(Path);
        // Fixed 2 second lifetime, which is returned to the caller even when loading fails and
        // nothing is spawned.
        float time = 2;
        if (rgo != null)
        {
            effectObj = GameObject.Instantiate<GameObject>(rgo.pPrefab);
            effectObj.name = objectName;
            effectObj.SetActive(true);
            rgo.Destroy();
            effectObj.transform.SetParent(tf);
            effectObj.transform.localScale = scale;
            effectObj.transform.localPosition = effectObj.transform.position;
            Renderer[] renderers = effectObj.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                // When a panel is given, every renderer takes its canvas's sorting layer and
                // order; without uiBoxBase the prefab's own sorting settings are kept.
                if (uiBoxBase != null)
                {
                    foreach (Renderer rend in renderers)
                    {
                        rend.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                        rend.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                    }
                }
            }
            GameObject.Destroy(effectObj, time);
        }
        return time;
    }
//////////////////////////////////////////////////

    /// <summary>
    /// 动态特效播放
    /// </summary>
    /// <param name="Path"></param>
    public ParticleSystem EffectPlay(Transform tf,string Path,Vector3 scale,UIBoxBase uiBoxBase = null, int ID = 0,bool loopFlag = false,bool behindCanvas = false)
    {
        // The id is stored before loading, so the manager can match this instance by id even if
        // nothing spawns.
        pId = ID;
        string objectName = Path.Substring(Path.LastIndexOf('/')+1,Path.Length - Path.LastIndexOf('/')-1);
        ResGameObject rgo = ObjectLoader.LoadGameObject(Path);
        float time = 2;
        if (rgo != null)
        {
            obscore = GameObject.Instantiate<GameObject>(rgo.pPrefab);
            obscore.name = objectName;
            obscore.SetActive(true);
            rgo.Destroy();
            obscore.transform.SetParent(tf);        
            obscore.transform.localScale = scale;
            obscore.transform.localPosition = obscore.transform.position;
            Renderer[] renderers = obscore.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                if (uiBoxBase != null)
                {
                    foreach (Renderer rend in renderers)
                    {
                        rend.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                        if (!behindCanvas)
                        {
                            rend.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                        }
                        else
                        {
                            // behindCanvas puts the effect one order behind the canvas.
                            rend.sortingOrder = uiBoxBase.pCanvas.sortingOrder - 1;
                        }
                    }
                }
            }

            ParticleSystem rootParticle = obscore.GetComponent<ParticleSystem>();
            if (rootParticle)
            {
                // The root particle duration replaces the 2 second default. With loopFlag the
                // object gets no timed destroy and stays until StopEffect destroys it through
                // obscore.
                time = rootParticle.duration;
            }
            if (!loopFlag)
            {
                GameObject.Destroy(obscore, time);
            }

            // GetComponentInChildren checks the root first, so this returns the root system when
            // there is one, else the first child system, or null.
            ParticleSystem particle = obscore.GetComponentInChildren<ParticleSystem>();


            if (particle)
            {
                return particle;
            }
        }
        return null;
    }

    public int pId
    {
        get { return mId; }
        set { mId = value; }
    }

    public static void PropAnimationEff(int propID,int count)
    {
        // Each call loads the prefab and registers a new pool item in "UIPool" before taking an
        // instance from that pool by prefab name.
        Transform prefab = Resources.Load<Transform>("Prefabs/UI/Pool/UIAnimationPropPrefab");

        var prefabPool = MonoSingleton<PoolsManager>.Instance.CreatePrefabItem(prefab, 1, 1);
        if (prefabPool != null)
        {
            MonoSingleton<PoolsManager>.Instance.AddPrefabToPool("UIPool", prefabPool, prefab.name);
            Transform animItem = MonoSingleton<PoolsManager>.Instance.GetPrefabFromPool("UIPool", prefab.name);
            if (animItem != null)
            {
                animItem.gameObject.SetActive(true);
                animItem.GetComponentInChildren<Image>().sprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format("Image/TDIcons/{0}", propID));
                animItem.GetComponentInChildren<Text>().text = string.Format("x{0}", count);
                // The icon is parented under the current game state's TDGamePanel, and the tween
                // restarts from its beginning so repeated rewards replay it.
                animItem.SetParent(GameStateManager.Instance.pCurrentGS.GetUIPage<TDGamePanel>().transform);
                animItem.localScale = Vector3.one;

                var tween = animItem.GetComponent<UITweenPosition>();
                if (tween != null)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    tween.AddOnFinished(OnAnimationFinished);
                }
                else
                {
                    Logger.Error("not found UITweenPosition");
                }
            }
        }
    }
    /// <summary>
    /// Finished reward icons are only deactivated, not destroyed.
    /// </summary>
    static void OnAnimationFinished(UITweenerBase ui)
    {
        ui.gameObject.SetActive(false);
    }
}
