/*
 * Runs the stock screen. OnInit finds the text and button children, sends tab and close clicks to
 * Control_StockPanel, and subscribes to PlayerData money updates. SetBuyPanel and SetSellPanel
 * both reuse one sub-panel and one confirm button. Each call replaces the confirm listener and
 * stores the selected stock's id in a field that the listener reads when clicked. Opening the
 * sub-panel sets the controller's Pause to true, and confirming or pressing Btn_Exit sets it back
 * to false. The money subscription made in OnInit is removed in OnDestroy.
 */
using Global;
using Global.GameEnum;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;
using Control;
using View;
using Model;

//股票界面

namespace View
{
    public class StockPanel : IBaseUI
    {
        Text Txt_Title;//标题
        Text Txt_Money;//剩余金额
        Text Txt_Timer;//倒计时
        Button Btn_Close;//关闭界面按钮
        Button Btn_Stock;//股票界面按钮
        Button Btn_My;//我的持有

        //股票界面四个文字
        Text Txt_Stock;
        Text Txt_BuyPrice;
        Text Txt_NowPrice;
        Text Txt_Count;
        Text Txt_Control;
        /// <summary>
        /// Controller on the same GameObject. OnInit fetches it first because BtnInit binds its
        /// methods directly as listeners.
        /// </summary>
        Control_StockPanel control_stockPanel;

        #region 购买界面
        GameObject BuyPanel;//购买界面
        Text Txt_Buy;
        Text Txt_CompanyName;
        Text Txt_Num;
        Text Txt_CurrentMoney;
        InputField Buy_Num;
        Button Btn_Buy;
        Button Btn_Exit;
        #endregion

        /// <summary>
        /// Id of the stock the sub-panel is showing. The confirm listener reads this field at click
        /// time, so it always uses the id from the latest SetBuyPanel or SetSellPanel call.
        /// </summary>
        int id;

        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.StockPanel;
        }
        public override void OnInit() 
        {
            control_stockPanel = GetComponent<Control_StockPanel>();
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
            Txt_Timer = UnityTools.FindChildComponent<Text>("Txt_Timer", transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);
            Btn_Stock = UnityTools.FindChildComponent<Button>("Btn_Stock", transform);
            Btn_My = UnityTools.FindChildComponent<Button>("Btn_My", transform);
            Txt_Stock = UnityTools.FindChildComponent<Text>("Txt_Stock", transform);
            Txt_BuyPrice = UnityTools.FindChildComponent<Text>("Txt_BuyPrice", transform);
            Txt_NowPrice = UnityTools.FindChildComponent<Text>("Txt_NowPrice", transform);
            Txt_Control = UnityTools.FindChildComponent<Text>("Txt_Control", transform);
            Txt_Count = UnityTools.FindChildComponent<Text>("Txt_Count", transform);
            // InitBuyPanel must run before BtnInit, which adds a listener to the Btn_Exit found
            // there. It must also run before the SetActive call below, which needs BuyPanel.
            InitBuyPanel();
            BtnInit();

            // Paired with the removal in OnDestroy, so a destroyed panel stops receiving money
            // updates.
            PlayerData.event_PlayerData += MoneyData;

            // The sub-panel starts hidden; only SetBuyPanel and SetSellPanel show it.
            BuyPanel.SetActive(false);
        }

        /// <summary>
        /// 初始化购买界面
        /// </summary>
        private void InitBuyPanel()
        {
            // With a plain name, Transform.Find searches only direct children. A null result makes
            // .gameObject throw here.
            BuyPanel = transform.Find("BuyPanel").gameObject;
            Txt_Buy = UnityTools.FindChildComponent<Text>("Txt_Buy", BuyPanel.transform);
            Txt_CurrentMoney = UnityTools.FindChildComponent<Text>("Txt_CurrentMoney", BuyPanel.transform);
            Txt_CompanyName = UnityTools.FindChildComponent<Text>("Txt_CompanyName", BuyPanel.transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", BuyPanel.transform);
            Btn_Buy = UnityTools.FindChildComponent<Button>("Btn_Buy", BuyPanel.transform);
            Btn_Exit = UnityTools.FindChildComponent<Button>("Btn_Exit", BuyPanel.transform);
            Buy_Num = UnityTools.FindChildComponent<InputField>("Buy_Num", BuyPanel.transform);
        }

        /// <summary>
        /// 实时更新倒计时
        /// </summary>
        /// <param name="num"></param>
        public void SetTimer(int num)
        {
            // The timer is the entry-2 prefix, the count, and "s"; for example, num 15 gives
            // prefix + "15s".
            Txt_Timer.text = language.ComponentText[2] + num + "s";
        }

        /// <summary>
        /// 传入数据，显示公司名，现价
        /// </summary>
        /// <param name="data"></param>
        public void SetBuyPanel(StockData data)
        {
            // Clearing the listeners drops the confirm action from any earlier buy or sell call.
            // Without this, one click would run both a buy and a sell.
            Btn_Buy.onClick.RemoveAllListeners();
            Btn_Buy.onClick.AddListener(() => {
                // If the input is empty or not a number, nothing is bought, but the panel still
                // unpauses and closes. Inputs such as "-3" parse and are passed on as they are.
                if (int.TryParse(Buy_Num.text, out int num)) control_stockPanel.BuyStock(id, num);
                control_stockPanel.Pause = false;
                BuyPanel.SetActive(false);
            });
            // The controller stays paused while the dialog is open. The confirm listener and
            // Btn_Exit both set it back to false.
            control_stockPanel.Pause = true;
            
            //更新id
            id = data.id;
            BuyPanel.SetActive(true);
            Txt_Buy.text = language.ComponentText[10];
            Txt_Num.text = language.ComponentText[13];
            // The company and price lines are prefixes followed by the data's stockName and Price.
            Txt_CompanyName.text = language.ComponentText[11] + data.stockName;
            Txt_CurrentMoney.text = language.ComponentText[12] + data.Price;
        }

        /// <summary>
        /// 传入数据，显示公司名，现价
        /// </summary>
        /// <param name="data"></param>
        public void SetSellPanel(StockData data)
        {
            // Same flow as SetBuyPanel, but confirm calls SellStock and the headings use entries
            // 14 and 15 instead of 10 and 13.
            Btn_Buy.onClick.RemoveAllListeners();
            Btn_Buy.onClick.AddListener(() => {
                if (int.TryParse(Buy_Num.text, out int num)) control_stockPanel.SellStock(id, num);
                // The holdings list is rebuilt after every confirm, even when the input failed to
                // parse and nothing was sold.
                control_stockPanel.InitMyStock();
                control_stockPanel.Pause = false;
                BuyPanel.SetActive(false);
            });
            control_stockPanel.Pause = true;

            //更新id
            id = data.id;
            BuyPanel.SetActive(true);
            Txt_Buy.text = language.ComponentText[14];
            Txt_Num.text = language.ComponentText[15];
            Txt_CompanyName.text = language.ComponentText[11] + data.stockName;
            Txt_CurrentMoney.text = language.ComponentText[12] + data.Price;
        }


        /// <summary>
        /// 按钮初始化
        /// </summary>
        void BtnInit() 
        {
            Btn_Stock.onClick.AddListener(control_stockPanel.OnStockClick);
            Btn_My.onClick.AddListener(control_stockPanel.OnMyClick);
            // Cancels the sub-panel without trading: it unpauses the controller and hides the
            // sub-panel, like confirm but without the trade.
            Btn_Exit.onClick.AddListener(() => {
                mFacade.PlayEffectSound(EffectClip.Button);
                control_stockPanel.Pause = false;
                BuyPanel.SetActive(false);
            });
            Btn_Close.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(EffectClip.Button);
                mUIMananger.PopUIPanel();
            });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Txt_Money.text = language.ComponentText[1];
            // Until SetTimer adds the count, Txt_Timer shows only the bare prefix.
            Txt_Timer.text = language.ComponentText[2];
            Btn_Stock.GetComponentInChildren<Text>().text = language.ComponentText[3];
            Btn_My.GetComponentInChildren<Text>().text = language.ComponentText[4];
            Txt_Stock.text = language.ComponentText[6];
            Txt_BuyPrice.text = language.ComponentText[7];
            Txt_NowPrice.text = language.ComponentText[8];
            Txt_Count.text = language.ComponentText[9];
            // Txt_Control uses entry 10, the same text the buy heading gets.
            Txt_Control.text = language.ComponentText[10];

            LanguageAttrJudge();
        }

        public override void LanguageAttrJudge()
        {

            // Txt_Money is never set to a figure here. It gets its value only through MoneyData
            // when the PlayerData event fires.
            mFacade.GetPlayerManager().RefreshPlayerData();
        }

        #region 声明委托
        /// <summary>
        /// Ignores every key except "Money". The Unity truthiness check on Txt_Money skips the
        /// update if the Text was never found or has been destroyed.
        /// </summary>
        private void MoneyData(StaticAndConstData.MessageValues kv)
        {
            if (kv.Key.Equals("Money"))
            {
                if (Txt_Money)
                {
                    Txt_Money.text = language.ComponentText[1] + kv.Values;
                }
            }
        }
        #endregion

        private void OnDisable()
        {
            // Reopening the panel always starts with the sub-panel closed.
            BuyPanel.SetActive(false);
        }

        private void OnDestroy()
        {
            PlayerData.event_PlayerData -= MoneyData;
        }
    }
}
