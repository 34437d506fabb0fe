/*
 * Redemption-code panel. Pressing the confirm button copies the typed text into a label and then
 * shows a tip chosen by codeResult. Each failure state (11–14) shows its confirm tip and resets
 * codeResult to None, while None, WaitingResult, CanGetAward and AwardFetched show nothing. Close
 * hides the panel, and the input button activates the input field.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UGUI;

public class CodeActivityPanel : UIBoxBase
{
    /// <summary>
    /// 11–14 are failure results that ButtonExchangeClick reports and clears; 21–22 are award
    /// states.
    /// </summary>
    enum CodeResult
    {
        None = 0,
        WaitingResult = 1,
        AlreadyGotSamePrize = 11,
        CodeUsed = 12,
        InvalidCode = 13,
        InvalidGiftSN = 14,
        CanGetAward = 21,
        AwardFetched = 22,
    }

    UIButton AExchangeBtn;                                  //兑换按钮
    UIText AExchangeTxt;                                    //兑换内容
    InputField AExchangeInputField;                         //输入框+预留；
    CodeResult codeResult = CodeResult.None;

	UIButton CloseBtn;
	UIButton InputBtn;
	Text AExchangeInputText;

    protected override void OnCreate()
    {
		base.OnCreate();

        AExchangeBtn = GetElement<UIButton>("SureBtn");
        AExchangeBtn.OnBindEventClick(ButtonExchangeClick);
        
        AExchangeTxt = GetElement<UIText>("ExchangeTxt");       
        AExchangeInputField = transform.Find("InputField").GetComponent<InputField>();
        AExchangeInputField.keyboardType = TouchScreenKeyboardType.Default;

		GetElement<UIButton>("CloseBtn").OnBindEventClick(UIClose);
		InputBtn=GetElement<UIButton>("InputField");
		InputBtn.OnBindEventClick(OnInputBtn);
		//底层改了UI，导致接口改变
		AExchangeInputText = transform.Find("InputField/Text").GetComponent<Text>();
    }

	void Start(){
	
	
	}
	void Update(){
	
	
	}
	protected override void OnHide()
	{
		base.OnHide();
	}
	protected override void OnShow()
	{
		base.OnShow();
	}
	void UIClose(GameObject go){

		Hide ();
	
	}

	void OnInputBtn(GameObject go){

		AExchangeInputField.gameObject.SetActive (true);
	}
    //按钮事件
    void ButtonExchangeClick(GameObject go)
    {
        // Acts only when the clicked object is named SureBtn.
        if (go.name.Equals("SureBtn"))
        {
            try
            {
				// The label is updated with the typed text before the result is checked.
				string t_inputValue = AExchangeInputText.text.ToString();
				AExchangeTxt.SetText(t_inputValue);
                switch (codeResult)
                {
                    case CodeResult.WaitingResult:
                        break;
                    case CodeResult.AlreadyGotSamePrize:        //单种奖励已领取
                        codeResult = CodeResult.None;
                        TipDataShow("已经领取过该奖励!");
                        break;
                    case CodeResult.CodeUsed:                   //验证码已使用过！
                        codeResult = CodeResult.None;
                        TipDataShow("兑奖码已使用过!");
                        break;
                    case CodeResult.InvalidCode:                //无效的code

                        codeResult = CodeResult.None;
                        TipDataShow("无效的兑奖码!");
                        break;
                    case CodeResult.InvalidGiftSN:              // 无效的编号（0-1）

                        codeResult = CodeResult.None;
                        TipDataShow("无效的奖品编号!");
                        break;
                    case CodeResult.CanGetAward:
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // Any exception while reading the text or showing a tip ends in this generic error
                // tip.
                TipDataShow("验证码有误!");
            }//catch end
        }//button end
    }//function end
        void InputValueChange()
        {
        }

        void InputEndEdit()
        {
        }
        /// <summary>
        /// Shows a one-button confirm tip with the given message.
        /// </summary>
        void TipDataShow(string message)
        {
            TipData t_tipData = new TipData(EnumDataDef.TipType.Confirm, message, null, null);
            DLTipPanel t_tipPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTipPanel>(t_tipData);
            t_tipPanel.Show();
        }
	}
