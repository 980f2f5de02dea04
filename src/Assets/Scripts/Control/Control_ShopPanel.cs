/*
 * Controls a shop screen with a bag tab and several shop tabs. Switching to the bag returns the
 * pooled item rows and shows the embedded Control_Bag. Switching to any other type reloads the
 * shop list and builds one pooled ShopAttr row for each entry of that type. Clicking a row
 * remembers it as the current item and fills the buy panel. The buy button asks for confirmation,
 * and BuyLogic then charges money and puts a copy of the item into the player's bag.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Control
{
    public class Control_ShopPanel : BaseControl
    {
        View.ShopPanel shopPanel;

        Transform ShopGroup;

        List<ShopData> ShopList;

        List<ShopAttr> Attrs = new List<ShopAttr>();

        GameEnum.ShopPanelType CurrentType = GameEnum.ShopPanelType.Bag;

        Control_Bag BagPanel;

        ShopData CurrentShopData;

        Manager.PlayerManager playerManager;

        #region 生命周期

        public override void OnStart()
        {
            shopPanel = GetComponent<View.ShopPanel>();

            ShopGroup = UnityTools.FindChildComponent<Transform>("ShopGroup", transform);

            BagPanel = UnityTools.FindChildComponent<Control_Bag>("Bag",transform);

            // The bag child is started here by this panel and stays hidden until the bag tab is
            // chosen.
            BagPanel.OnStart();

            playerManager = mFacade.GetPlayerManager();

            BagPanel.HideBag();
        }

        #endregion

        #region 按钮
        public void OnTypeChange(GameEnum.ShopPanelType type)
        {
            CurrentType = type;
            
            if(CurrentType == GameEnum.ShopPanelType.Bag)
            {
                if(Attrs.Count > 0)
                {
                    foreach (var attr in Attrs)
                    {
                        // Rows go back to pool 1, the same pool CreateItem takes them from, so the
                        // tabs reuse the same objects.
                        GameObjectPool._Instance.ReturnPool(1, attr.gameObject);
                    }
                    Attrs.Clear();

                }

                BagPanel.ShowBag();
            }
            else
            {
                BagPanel.HideBag();

                ///刷新数据
                ShopList = mFacade.ReturnNeedAttrPanelLanguagePack<ShopData>(GameEnum.GameUIPanel.ShopPanel);

                CreateItem(type);
            }

        }

        public void CreateItem(GameEnum.ShopPanelType type)
        {
            // Clearing first stops rows from a previous tab from staying in ShopGroup.
            if(Attrs.Count > 0)
            {
                foreach (var attr in Attrs)
                {
                    GameObjectPool._Instance.ReturnPool(1, attr.gameObject);
                }
                Attrs.Clear();
            }

            foreach (var data in ShopList)
            {
                if(data.type == type)
                {
                    var attr = GameObjectPool._Instance.GetObject(1).GetComponent<ShopAttr>();

                    attr.transform.SetParent(ShopGroup);

                    attr.SetAttrValue<ShopData>(data);

                    attr.gameObject.SetActive(true);

                    // Every row reports clicks to OnClick with its own ShopData.
                    attr.InjectCallBackg(OnClick);

                    Attrs.Add(attr);
                }
            }
        }

        private void OnClick(ShopData data)
        {
            CurrentShopData = data;

            shopPanel.SetBuyPanelData(data);
        }

        public void OnBuyClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
            // BuyLogic runs only if the player confirms the question dialog.
            mFacade.ShowXunWenMessage(BuyLogic, 4);
        }

        /// <summary>
        /// Every path pops a panel, resets the buy panel and shows one message. Message 10 is for a
        /// count of zero or less, 14 for an Earn item already owned, 9 for success, and 4 when
        /// MoneyMinus refuses the charge.
        /// </summary>
        private void BuyLogic()
        {
            if (shopPanel.BuyCount <= 0)
            {
                mFacade.PopPanel();
                shopPanel.ResetBuyPanelData();
                mFacade.ShowMessagePanel(10);
                return;

            }

            // Earn items can be held only once. Buying one the player already has is refused
            // before any money is taken.
            if (CurrentShopData.type == GameEnum.ShopPanelType.Earn)
            {
                if (playerManager.ItemCheck(CurrentShopData.id))
                {
                    shopPanel.ResetBuyPanelData();
                    mFacade.PopPanel();
                    mFacade.ShowMessagePanel(14);
                    return;
                }
            }

            // The total price is unit price times count, e.g. 50 times 3 is 150.
            var money = CurrentShopData.Buy * shopPanel.BuyCount;

            if (playerManager.MoneyMinus(money))
            {
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(9);
                var data = JsonUtility.FromJson<ShopData>(JsonUtility.ToJson(CurrentShopData));//放入背包的是一份拷贝,商店的物品不与背包共用
                // The copy's Num holds the purchased amount.
                data.Num = shopPanel.BuyCount;
                playerManager.AddInBag(data);
                shopPanel.ResetBuyPanelData();
            }
            else
            {
                shopPanel.ResetBuyPanelData();
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(4);
            }
        }

        #endregion

        public void LanguageSwitch()
        {
            // Only the bag is told to switch language here.
            BagPanel.LanguageSwitch();
        }
    }
}
