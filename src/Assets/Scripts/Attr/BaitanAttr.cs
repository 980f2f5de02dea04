/*
 * Runs one bargaining-stall slot. SetAttrValue shows an item's name, icon and sell price, keeps
 * that price in OriginalPrice and rolls a demand count that is added to the given label. During
 * bargaining, SetBuyValue picks one of three pricing functions at random. Each draws a price from
 * the item's Buy/Sell range and passes it to SetText, which scales it by stall type, writes it
 * into data.Sell and rolls the count again. A click hands the ShopData to the callback from
 * InjectCallBackg. OnDisable restores the kept price, because the slot edits the ShopData
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.GameEnum;
using Global.JsonType;
using System;

public class BaitanAttr : MonoBehaviour
{
    private Image Icon;
    private Text Txt_Name;
    private Text Txt_Money;
    private Text Txt_Xuqiu;
    private Button Btn_Self;
    private ShopData data;

    private Action<ShopData> CallBack;

    /// <summary>
    /// Awake fills this list with the three pricing functions. Each one takes the bargaining value
    /// and the stall type.
    /// </summary>
    List<Action<int,BaitanType>> ListEarn = new List<Action<int, BaitanType>>();

    private int OriginalPrice;

    string xuqiu;

    public void InjectCallBackg(Action<ShopData> action)
    {
        CallBack = action;
    }

    private void Awake()
    {
        ListEarn.Add(RandomValue);
        ListEarn.Add(RandomValue2);
        ListEarn.Add(RandomValue3);
    }

    private void Start()
    {
        Btn_Self = GetComponent<Button>();
        Btn_Self.onClick.AddListener(OnButtonClick);
    }

    public void SetAttrValue<T>(T attr,string Xuqiu)
    {
        data = attr as ShopData;

        if (!Icon)
        {
            Icon = UnityTools.FindChildComponent<Image>("Icon", transform);
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
            Txt_Xuqiu = UnityTools.FindChildComponent<Text>("Txt_Xuqiu", transform);
            Btn_Self = GetComponent<Button>();
        }

        Btn_Self.interactable = true;

        Icon.sprite = ObjectFactory.GetInstance.GetSpriteObject("ShopIcon/" + data.IconName, Global.GameEnum.ObjectType.Sprite);
        Txt_Name.text = data.ShopName;
        Txt_Money.text = data.Sell.ToString();

        OriginalPrice = data.Sell;

        // Integer Random.Range excludes its upper bound, so the demand is 1 to 10.
        data.Num = UnityEngine.Random.Range(1, 11);
        Txt_Xuqiu.text = Xuqiu + data.Num;
        xuqiu = Xuqiu;
    }

    public void OnButtonClick()
    {
        CallBack(data);
    }

    //比谈时提供随机价格--目前三种
    public void SetBuyValue(int val, BaitanType type)
    {
        int index = UnityEngine.Random.Range(0, ListEarn.Count);//0--2
        ListEarn[index](val, type);
    }

    //比谈时进行随机--在基础价格上上下随机--
    private void RandomValue(int val, BaitanType type)
    {
        if(data.Buy > 100)
        {
            // When the item's Buy price is above 100, the spread grows fifteenfold. For example,
            // val 2 becomes 30.
            val = val * 15;
        }
        // The range is Buy-val to Sell+val, both ends included. For example, Buy 50, Sell 80 and
        // val 5 give 45 to 85. The clamp keeps the result at 1 or more.
        int result = UnityEngine.Random.Range(data.Buy - val, data.Sell + val + 1);
        result = Mathf.Clamp(result, 1, data.Sell + val + 1);
        SetText(type, result);
    }

    //比谈时进行随机--在基础价格上上下随机
    private void RandomValue2(int val, BaitanType type)
    {
        // This is the gap between Sell and Buy. For example, Buy 40 and Sell 60 give a gap of 20,
        // so the draw is 21 to 79. An item with Buy of 100 or more draws from Buy-gap+1 up to
        // Sell-1 instead.
        int jiange = data.Sell - data.Buy;
        int result = 0;
        if(data.Buy < 100)
        {
            result = UnityEngine.Random.Range(data.Buy - jiange + 1, data.Sell + jiange);
        }
        else
        {
            result = UnityEngine.Random.Range(data.Buy - jiange +1, data.Sell);
        }
        SetText(type, result);
    }

    //比谈时进行随机--在买卖区间随机
    private void RandomValue3(int val, BaitanType type)
    {
        // Buy to Sell, both ends included, since the upper bound is Sell+1.
        int result = UnityEngine.Random.Range(data.Buy, data.Sell + 1);
        SetText(type,result);
    }

    //玩家角色增加比谈限制
    private void SetText(BaitanType type,int value)
    {
        // When the stall type matches the item's BaiTan, the price goes up by about 10%; otherwise
        // it goes down by about 5%. The int cast drops any fraction.
        if (type == data.BaiTan)
        {
            value = (int)(value * 1.1f);
        }
        else
        {
            value = (int)(value * 0.95f);
        }

        // This overwrites the sell price on the ShopData. OnDisable puts back OriginalPrice.
        data.Sell = value;

        Txt_Money.text = data.Sell.ToString();

        data.Num = UnityEngine.Random.Range(1, 11);

        Txt_Xuqiu.text = xuqiu + data.Num;
    }

    //商店购买时刷新
    public void Refresh()
    {
        Txt_Money.text = data.Sell.ToString();
        Txt_Xuqiu.text = xuqiu + data.Num;
        // The texts are redrawn from data.Num, which the buyer may have lowered. At zero or below
        // the slot stops taking clicks until SetAttrValue or OnDisable turns it back on.
        if(data.Num <= 0)
        {
            Btn_Self.interactable = false;
        }
    }

    private void OnDisable()
    {
        if(Btn_Self != null)
        {
            Btn_Self.interactable = true;
        }
        if(data != null)
        {
            data.Sell = OriginalPrice;
        }
    }
}
