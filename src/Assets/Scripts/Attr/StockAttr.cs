/*
 * Shows one market stock (name, price and percentage change) with a buy button, and moves its
 * price at random on each Refresh. Refresh raises or lowers the price by a random amount from
 * Data's Min–Max range, marks the stock broke at zero, recomputes Quotation as the relative change
 * and redraws through SetAttrValue. A buy click passes the StockData to the action set by
 * InjectAction.
 */
using UnityEngine;
using UnityEngine.UI;
using Global;
using Global.JsonType;
using System;
using Global.GameEnum;
using Manager;

public class StockAttr : MonoBehaviour
{
    public int id;

    private Text Txt_Name;
    private Text Txt_Price;
    private Text Txt_Up;
    private Button Btn_Buy;

    private StockData Data;

    /// <summary>
    /// Counts falls in a row. Any rise resets it, and so does OnDisable.
    /// </summary>
    private int DownCount;

    public StockData StockData
    {
        get
        {
            return Data;
        }
    }

    private Action<StockData> BuyAction;

    private void Start()
    {
        Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
        Txt_Price = UnityTools.FindChildComponent<Text>("Txt_Price", transform);
        Txt_Up = UnityTools.FindChildComponent<Text>("Txt_Up", transform);
        Btn_Buy = UnityTools.FindChildComponent<Button>("Btn_Buy", transform);

        Btn_Buy.onClick.AddListener(BuyClick);
    }

    public void SetAttrValue<T>(T attr,string StockName,string name)
    {
        Data = attr as StockData;

        if(!Btn_Buy)
        {
            Txt_Name = UnityTools.FindChildComponent<Text>("Txt_Name", transform);
            Txt_Price = UnityTools.FindChildComponent<Text>("Txt_Price", transform);
            Txt_Up = UnityTools.FindChildComponent<Text>("Txt_Up", transform);
            Btn_Buy = UnityTools.FindChildComponent<Button>("Btn_Buy", transform);
        }
        Btn_Buy.GetComponentInChildren<Text>().text = name;
        Txt_Name.text = StockName;
        Txt_Price.text = Data.Price.ToString();

        if(Data.Quotation > 0)
        {
            Txt_Up.color = Color.red;
        }
        else
        {
            Txt_Up.color = Color.green;
        }
        // The sign is shown only by colour: positive is red, zero or negative is green. The text
        // is the rounded absolute percentage.
        Txt_Up.text = (Mathf.Abs(Mathf.Round(Data.Quotation * 100))).ToString() + "%";
    }

    private void BuyClick()
    {
        GameFacade._Instance.PlayEffectSound(GameEnum.EffectClip.Button);
        BuyAction(Data);
    }

    public void Refresh()
    {
        int ranZhengFu = UnityEngine.Random.Range(0, 100);

        int ranZhengFu2 = UnityEngine.Random.Range(0, 100);

        // After more than three falls in a row, Min and Max on Data both move up by Interval on
        // every refresh until a rise happens. This makes moves in either direction larger, and the
        // shift stays on Data.
        if(DownCount > 3)
        {
            Data.Max += Data.Interval;
            Data.Min += Data.Interval;
        }

        // Integer Random.Range excludes Max, so the change runs from Min to Max-1.
        int change = UnityEngine.Random.Range(Data.Min, Data.Max);

        float oldPrice = Data.Price;

        // There are two separate draws from 0 to 99, and the price rises only when the first is
        // strictly smaller. Ties count as falls, so a rise has a 49.5% chance.
        if (ranZhengFu < ranZhengFu2)
        {
            DownCount = 0;
            Data.Price += change;
        }
        else
        {
            Data.Price -= change;
            DownCount++;
            if(Data.Price <= 0)
            {
                Data.State = StockState.broke;
                Data.Price = 0;
                Btn_Buy.interactable = false;
            }
        }

        // Division by the float oldPrice gives a fraction. For example, 50 to 55 gives 0.1, which
        // SetAttrValue shows as 10% in red.
        Data.Quotation = Data.Price / oldPrice -1;

        SetAttrValue<StockData>(Data, Txt_Name.text, Btn_Buy.GetComponentInChildren<Text>().text);
    }


    public void InjectAction(Action<StockData> action)
    {
        BuyAction = action;
    }

    private void OnDisable()
    {
        DownCount = 0;
    }
}
