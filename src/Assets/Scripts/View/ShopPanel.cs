/*
 * Drives the shop screen by finding its labels, tab buttons and a buy dialog under its own
 * transform, wiring their clicks, and handing the shop logic to a Control_ShopPanel component on
 * the same object. OnInit must run first, because the type setter, the buy button and LanguageSet
 * all call into that controller. Each tab button assigns CurrentType, and the setter forwards the
 * new type to the controller. SetBuyPanelData fills and opens the buy dialog for one item,
 * BuyCount reads the chosen quantity back from its slider, and ResetBuyPanelData zeroes the slider
 * and hides the dialog again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace View
{
    /// <summary>
    /// 商店UI界面
    /// </summary>
    public class ShopPanel : IBaseUI
    {
        /// <summary>
        /// 商店标题
        /// </summary>
        private Text Txt_Title;
        //购买购物栏
        private GameObject buyPanel;
        /// <summary>
        /// 改变购买购物栏的状态
        /// </summary>
        public GameObject BuyPanel {
            get { return buyPanel; }
            set { buyPanel = value; }
        }

        private Button Btn_1;//商城页面
        private Button Btn_2;//赚钱页面
        private Button Btn_3;//背包页面
        private Button Btn_Close;//关闭商店

        private Control.Control_ShopPanel control_ShopPanel;//挂载控制脚本

        private Text Txt_Tips;//价格

        private Text Txt_Buy;//购买文字
        private Text Txt_BuyTitle;//购买物品名称文字
        private Text Txt_Content;//购买物品详情文字
        private Text Txt_Num;//购买数量文字
        private Slider Sli_Num;//物品数量滑动条
        private Button Btn_Buy;//购买按钮
        private Button Btn_Exit;//关闭购买按钮

        private Text Txt_Money;//金钱文本

        /// <summary>
        /// 界面类型
        /// </summary>
        private Global.GameEnum.ShopPanelType _CurrentType;

        /// <summary>
        /// 修改界面类型
        /// </summary>
        public Global.GameEnum.ShopPanelType CurrentType
        {
            set
            {
                // The field is stored before OnTypeChange runs because the call passes the
                // property, which reads this field back. Every assignment triggers the controller,
                // even when the type is unchanged.
                _CurrentType = value;
                control_ShopPanel.OnTypeChange(CurrentType);//切换界面事件
            }
            get { return _CurrentType; }
        }

        /// <summary>
        /// 购买的物品数量
        /// </summary>
        public int BuyCount { get { return (int)Sli_Num.value; } }

        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.ShopPanel;
        }

        public override void OnInit()
        {
            // The controller is fetched and started before any child lookups. It then exists when
            // BtnInit binds OnBuyClick and when any later CurrentType assignment calls into it.
            control_ShopPanel = GetComponent<Control.Control_ShopPanel>();
            control_ShopPanel.OnStart();

            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Txt_Title", this.transform);
            Btn_1 = Global.UnityTools.FindChildComponent<Button>("Btn_1", transform);
            Btn_2 = Global.UnityTools.FindChildComponent<Button>("Btn_2", transform);
            Btn_3 = Global.UnityTools.FindChildComponent<Button>("Btn_3", transform);
            Btn_Close = Global.UnityTools.FindChildComponent<Button>("Btn_Close", transform);
            BuyPanelInit();
            BtnInit();
        }

        /// <summary>
        /// 购买购物栏初始化
        /// </summary>
        private void BuyPanelInit()
        {
            // transform.Find only matches a direct child path, so BuyPanel must be an immediate
            // child. The dialog's own widgets are then searched under it.
            buyPanel = transform.Find("BuyPanel").gameObject;
            Txt_Buy = Global.UnityTools.FindChildComponent<Text>("Txt_Buy", buyPanel.transform);
            Txt_BuyTitle = Global.UnityTools.FindChildComponent<Text>("Txt_BuyTitle", buyPanel.transform);
            Txt_Content = Global.UnityTools.FindChildComponent<Text>("Txt_Content", buyPanel.transform);
            Sli_Num = Global.UnityTools.FindChildComponent<Slider>("Sli_Num", buyPanel.transform);
            Txt_Num = Global.UnityTools.FindChildComponent<Text>("Txt_Num", buyPanel.transform);
            Btn_Buy = Global.UnityTools.FindChildComponent<Button>("Btn_Buy", buyPanel.transform);
            Btn_Exit = Global.UnityTools.FindChildComponent<Button>("Btn_Exit", buyPanel.transform);
            // Txt_Tips and Txt_Money are searched from the panel root, not from the dialog.
            Txt_Tips = Global.UnityTools.FindChildComponent<Text>("Txt_Tips", transform);
            Txt_Money = Global.UnityTools.FindChildComponent<Text>("Txt_Money", transform);

            // The listener keeps the quantity label in step with the slider. The dialog starts
            // hidden until SetBuyPanelData opens it.
            Sli_Num.onValueChanged.AddListener(SliderChange);
            buyPanel.SetActive(false);
        }

        private void BtnInit()
        {
            //关闭购物栏按钮
            Btn_Exit.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                buyPanel.SetActive(false);
            });
            //关闭商店按钮
            Btn_Close.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });
            //商店购买按钮
            Btn_Buy.onClick.AddListener(control_ShopPanel.OnBuyClick);

            // Each tab only plays the click sound and assigns CurrentType. The page switching
            // itself happens in the controller, through the setter.
            BtnEventInit(Btn_1, Global.GameEnum.ShopPanelType.Shop);
            BtnEventInit(Btn_2, Global.GameEnum.ShopPanelType.Earn);
            BtnEventInit(Btn_3, Global.GameEnum.ShopPanelType.Bag);
        }

        private void BtnEventInit(Button btn,Global.GameEnum.ShopPanelType type)
        {
            btn.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // type is captured separately on each BtnEventInit call, so each of the three
                // buttons keeps its own ShopPanelType.
                CurrentType = type;          
            });
        }

        public override void LanguageSet()
        {
            base.LanguageSet();

            // Index 4 is shared by the buy button caption and the Txt_Buy heading. Index 5 is the
            // quantity prefix that SliderChange and SetBuyPanelData later put in front of the
            // number.
            Txt_Title.text = language.ComponentText[0];
            Btn_1.GetComponentInChildren<Text>().text = language.ComponentText[1];
            Btn_2.GetComponentInChildren<Text>().text = language.ComponentText[2];
            Btn_3.GetComponentInChildren<Text>().text = language.ComponentText[3];
            Btn_Buy.GetComponentInChildren<Text>().text = language.ComponentText[4];

            Txt_Buy.text = language.ComponentText[4];
            Txt_Num.text = language.ComponentText[5];
            Txt_Tips.text = language.ComponentText[6];
            control_ShopPanel.LanguageSwitch();

            // Running OnTypeChange again with the current type rebuilds the visible page so its
            // content picks up the newly set language.
            control_ShopPanel.OnTypeChange(CurrentType);
        }

        /// <summary>
        /// 数量文本显示
        /// </summary>
        /// <param name="value"></param>
        private void SliderChange(float value)
        {
            // The argument is ignored and the slider is read directly. With the slider at 3, the
            // label becomes the index 5 prefix followed by 3.
            Txt_Num.text = language.ComponentText[5]+Sli_Num.value;
        }

        /// <summary>
        /// 设置购买购物栏的数据
        /// </summary>
        /// <param name="data"></param>
        public void SetBuyPanelData(Global.JsonType.ShopData data)
        {
            // Shop items allow up to 10 units and Earn items only 1. Any other type, such as Bag,
            // keeps whatever maximum the slider already had.
            switch (data.type)
            {
                //商店
                case Global.GameEnum.ShopPanelType.Shop:
                    Sli_Num.maxValue = 10;
                    break;
                //赚钱
                case Global.GameEnum.ShopPanelType.Earn:
                    Sli_Num.maxValue = 1;
                    break;
            }
            Txt_BuyTitle.text = data.ShopName;
            Txt_Content.text = data.ShopDetail;
            // The quantity label is rebuilt here so it matches the slider even if onValueChanged
            // has not fired since the last reset. The money line shows the player's current
            // balance from the player manager.
            Txt_Num.text = language.ComponentText[5] + Sli_Num.value;
            Txt_Money.text = language.ComponentText[7] + mFacade.GetPlayerManager().GetMoney();
            buyPanel.SetActive(true);
        }

        /// <summary>
        /// 重置购物栏的值
        /// </summary>
        public void ResetBuyPanelData()
        {
            // Setting the value to 0 fires onValueChanged if the value changed, so the quantity
            // label follows. The next dialog opens at zero.
            Sli_Num.value = 0;
            buyPanel.SetActive(false);
        }
    }
}
