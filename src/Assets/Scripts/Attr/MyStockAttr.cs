/*
 * Shows one owned stock holding (name, buy price, current price and count) on a button whose label
 * is passed in. SetAttr looks up the child components on first use, so it can run before Start.
 * Start hooks up the click, which plays the button sound and passes the StockData to the callback
 * set by InjectCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.JsonType;
using Global.GameEnum;
using System;
using Manager;

public class MyStockAttr : MonoBehaviour
{
    private Text Txt_Name;
    private Text Txt_BuyPrice;
    private Text Txt_NowPrice;
    private Text Txt_HaveCount;
    private Button Btn_Sell;

    private StockData data;

    private Action<StockData> ClickCallBack;

    private void Start()
    {
        Btn_Sell = UnityTools.FindChildComponent<Button>("Btn_Sell", transform);
        Btn_Sell.onClick.AddListener(OnClick);
    }

    public void SetAttr(StockData attr,string StockName,string name)
    {
        data = attr;
        if(!Txt_Name)
        {
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_BuyPrice = UnityTools.FindChildComponent<Text>("Txt_BuyPrice", transform);
            Txt_NowPrice = UnityTools.FindChildComponent<Text>("Txt_NowPrice", transform);
            Txt_HaveCount = UnityTools.FindChildComponent<Text>("Txt_HaveCount", transform);
            Btn_Sell = UnityTools.FindChildComponent<Button>("Btn_Sell", transform);
        }
        // The label goes to the first Text found under the sell button.
        Btn_Sell.GetComponentInChildren<Text>().text = name;
        Txt_Name.text = StockName;
        Txt_NowPrice.text = data.Price.ToString();
        Txt_BuyPrice.text = data.BuyMoney.ToString();
        Txt_HaveCount.text = data.Count.ToString();
    }

    private void OnClick()
    {
        GameFacade._Instance.PlayEffectSound(GameEnum.EffectClip.Button);
        // InjectCallBack must have been called before the first click.
        ClickCallBack(data);
    }

    public void InjectCallBack(Action<StockData> callback)
    {
        ClickCallBack = callback;
    }
}
