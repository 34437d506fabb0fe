/*
 * Makes the object pulse on press: Awake sets the required tween to grow from 0.9 to 1.1 scale
 * over 0.3 seconds of unscaled time, and each pointer-down restarts it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UGUI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(UITweenScale))]
public class ButtonScale : MonoBehaviour {

    private UITweenScale tweenScale;
    private PlayTween playtween;

    void Awake()
    {
        tweenScale = GetComponent(typeof(UITweenScale)) as UITweenScale;
        tweenScale.@from = new Vector3(0.9f, 0.9f, 0);
        tweenScale.to = new Vector3(1.1f, 1.1f, 0);
        tweenScale.duration = 0.3f;
		tweenScale.ignoreTimeScale = true;
		EventTriggerListener.Get(gameObject).onDown = OnButtonDown;
    }
    
	void OnButtonDown(GameObject go)
	{
		// Rewinding first makes every press replay the full 0.9-to-1.1 pulse, even when a previous
		// pulse is still running.
		tweenScale.ResetToBeginning();
		tweenScale.PlayForward();
	}

    // Update is called once per frame
    void Update()
    {
    }
}
