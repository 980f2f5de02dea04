/*
 * Shows one job's name and pay. When clicked, it plays the button sound and hands its WorkData to
 * the callback from SetCallBack. The base Start hooks up the button through OnInit. SetWorkData
 * finds the text children on first use, so it can run before Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using Global;
using Global.JsonType;
using Global.GameEnum;

public class WorkAttr : BaseAttr
{
    private Button Btn_Self;
    private Text Txt_Title;
    private Text Txt_Money;

    private WorkData workData;

    private Action<WorkData> CallBack;

    public void SetCallBack(Action<WorkData> callback)
    {
        CallBack = callback;
    }

    public override void OnInit()
    {
        Btn_Self = GetComponent<Button>();
        Btn_Self.onClick.AddListener(OnBtnClick);
    }

    public void SetWorkData(WorkData data)
    {
        workData = data;

        if (!Txt_Title)
        {
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
        }

        Txt_Title.text = data.WorkName;
        Txt_Money.text = data.Money.ToString();
        
    }

    private void OnBtnClick()
    {
        mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
        CallBack(workData);
    }
}
