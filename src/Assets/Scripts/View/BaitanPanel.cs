/*
 * Runs the Baitan screen as a view over Control_BaitanPanel. OnInit caches the labels, the slider,
 * the buttons and the Map, Shop, SellPanel, Bag and Over child objects, and wires each button to a
 * controller call or a visibility switch. It then resets the layout, and only after that calls the
 * controller's OnStart. The controller drives the screen back through the public methods, which
 * switch the visible child: Map while choosing a place, Shop once one is picked, SellPanel over
 * the shop, and Over at the end of the day. Each label is a language.ComponentText entry, some
 * followed by a live value.
 */
using Control;
using Global;
using Global.GameEnum;
using Global.JsonType;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 摆摊界面
    /// </summary>
    public class BaitanPanel : IBaseUI
    {
        private Text Txt_Title;
        private Text Txt_Money;
        private Text Txt_Time;
        private Text Txt_Choose;
        private Text Txt_SellName;
        private Text Txt_Num;
        private Text Txt_Over;

        private Button Btn_Shuma;
        private Button Btn_Zahuo;
        private Button Btn_Next;
        private Button Btn_Bag;
        private Button Btn_Sell;
        private Button Btn_SellExit;
        private Button Btn_BagClose;
        private Button Btn_Over;

        private Slider Sli_Num;

        private GameObject Map;
        private GameObject Shop;
        private GameObject SellPanel;
        private GameObject Bag;
        private GameObject Over;

        /// <summary>
        /// Taken from the same GameObject in OnInit, and it must be set before the BindButton
        /// calls, since binding a method group such as NextTime on a null reference throws.
        /// </summary>
        private Control_BaitanPanel control_baitanPanel;

        public override void InitType()
        {
            _UIPanelType = GameUIPanel.BaitanPanel;
        }

        public override void OnInit()
        {
            control_baitanPanel = GetComponent<Control_BaitanPanel>();
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Money = UnityTools.FindChildComponent<Text>("Txt_Money", transform);
            Txt_Time = UnityTools.FindChildComponent<Text>("Txt_Time", transform);
            Txt_Choose = UnityTools.FindChildComponent<Text>("Txt_Choose", transform);
            Txt_SellName = UnityTools.FindChildComponent<Text>("Txt_SellName", transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
            Txt_Over = UnityTools.FindChildComponent<Text>("Txt_Over", transform);
            Sli_Num = UnityTools.FindChildComponent<Slider>("Sli_Num", transform);
            Map = UnityTools.FindTheChild("Map", transform);
            Shop = UnityTools.FindTheChild("Shop", transform);
            SellPanel = UnityTools.FindTheChild("SellPanel", transform);
            Bag = UnityTools.FindTheChild("Bag", transform);
            Over = UnityTools.FindTheChild("Over", transform);

            // The two place buttons differ only in the index passed to OnMapClick: 0 for
            // Btn_Shuma, 1 for Btn_Zahuo.
            Btn_Shuma = BindButton("Btn_Shuma", delegate { control_baitanPanel.OnMapClick(0); });
            Btn_Zahuo = BindButton("Btn_Zahuo", delegate { control_baitanPanel.OnMapClick(1); });
            Btn_Next = BindButton("Btn_Next", control_baitanPanel.NextTime);
            // Opening shows the Bag object before the controller fills it; closing lets the
            // controller run BagHide first and hides the object after.
            Btn_Bag = BindButton("Btn_Bag", delegate { Bag.SetActive(true); control_baitanPanel.BagCreate(); });
            Btn_BagClose = BindButton("Btn_BagClose", delegate { control_baitanPanel.BagHide(); Bag.SetActive(false); });
            // The slider value is a float and the cast truncates it, so a value of 3.7 would sell
            // 3.
            Btn_Sell = BindButton("Btn_Sell", delegate { control_baitanPanel.OnSellClick((int)Sli_Num.value); });
            Btn_SellExit = BindButton("Btn_SellExit", delegate { SellPanel.SetActive(false); });
            Btn_Over = BindButton("Btn_Over", control_baitanPanel.OverClick);
            // Keeps the count label in step with the slider: entry 12 followed by the raw value,
            // so moving the slider to 4 shows entry 12 then 4.
            Sli_Num.onValueChanged.AddListener(delegate { Txt_Num.text = language.ComponentText[12] + Sli_Num.value; });

            // Starts with only Map showing. Unity also calls this OnDisable by name whenever the
            // panel is disabled, so the panel returns to the map view each time.
            OnDisable();
            control_baitanPanel.OnStart();
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Txt_Choose.text = language.ComponentText[17];
            Txt_Num.text = language.ComponentText[12] + Sli_Num.value;
            Txt_Over.text = language.ComponentText[15];
            Btn_Shuma.GetComponentInChildren<Text>().text = language.ComponentText[8];
            Btn_Zahuo.GetComponentInChildren<Text>().text = language.ComponentText[9];
            Btn_Next.GetComponentInChildren<Text>().text = language.ComponentText[10];
            Btn_Sell.GetComponentInChildren<Text>().text = language.ComponentText[11];
            Btn_Bag.GetComponentInChildren<Text>().text = language.ComponentText[13];
            Btn_BagClose.GetComponentInChildren<Text>().text = language.ComponentText[14];
            Btn_SellExit.GetComponentInChildren<Text>().text = language.ComponentText[14];
            Btn_Over.GetComponentInChildren<Text>().text = language.ComponentText[16];
            // The time label depends on the controller's CurrentTime, so it is rebuilt from that
            // value rather than set to a fixed entry.
            SetTime(control_baitanPanel.CurrentTime);
        }

        public void SetMoney(int money)
        {
            Txt_Money.text = language.ComponentText[1] + money;
        }

        public void SetTime(DayTime time)
        {
            // Reads entry 3 plus the DayTime's int value: value 0 reads entry 3 and value 2 reads
            // entry 5. A value of 4 would reach entry 7, which is the need text.
            Txt_Time.text = language.ComponentText[2] + language.ComponentText[3 + (int)time];
        }

        /// <summary>
        /// 货物需求的文字
        /// </summary>
        public string GetNeedText()
        {
            return language.ComponentText[7];
        }

        /// <summary>
        /// 回到选择地点
        /// </summary>
        public void HideShop()
        {
            Shop.SetActive(false);
            SellPanel.SetActive(false);
            Map.SetActive(true);
        }

        public void ShowShopScenes()
        {
            Map.SetActive(false);
            Shop.SetActive(true);
        }

        /// <summary>
        /// 一天结束,显示结算
        /// </summary>
        public void SetOver()
        {
            Map.SetActive(false);
            Shop.SetActive(false);
            SellPanel.SetActive(false);
            Over.SetActive(true);
        }

        public void SetSellPanel(ShopData data)
        {
            SellPanel.SetActive(true);
            // ShopName and Sell are joined by one space. The count slider keeps whatever value it
            // last had.
            Txt_SellName.text = data.ShopName + " " + data.Sell;
        }

        private void OnDisable()
        {
            HideShop();
            Bag.SetActive(false);
            Over.SetActive(false);
        }
    }
}
