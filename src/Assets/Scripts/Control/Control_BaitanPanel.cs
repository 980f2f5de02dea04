/*
 * Runs a stall-selling panel. OnStart finds the UI, loads shop data and fills a list of pooled
 * entries. Choosing a map spot sets every entry's buy value for that spot and the current time of
 * day. Clicking an entry makes it the current item, and selling it takes stock from the bag and
 * adds to Money. NextTime moves the day forward and may close the stall early. OverClick pays the
 * earnings. OnDisable resets the state and returns the entries to the pool, and OnEnable rebuilds
 * them for the next visit.
 */
using Global;
using Global.JsonType;
using System;
using System.Collections.Generic;
using Global.GameEnum;
using UnityEngine;
using View;

namespace Control
{
    public class Control_BaitanPanel : BaseControl
    {
        private BaitanPanel baitanPanel;
        private List<BaitanAttr> AttrList = new List<BaitanAttr>();
        private BaitanType CurrentType = BaitanType.Other;
        private List<ShopData> ShopDataList;
        private Transform GridParent;
        private List<GameObject> BagAttrList = new List<GameObject>();
        /// <summary>
        /// Every assignment goes through SetOver, so advancing the time also checks whether the day
        /// has ended.
        /// </summary>
        public DayTime CurrentTime
        {
            set
            {
                currentTime = value;
                SetOver();
            }
            get { return currentTime; }
        }
        private DayTime currentTime = DayTime.Morning;
        private ShopData CurrentData;
        private Transform BagGrids;
        private int Money = 0;
        /// <summary>
        /// Keeps OnEnable from building the list before OnStart has loaded ShopDataList and found
        /// the UI. OnStart clears it after its own first build.
        /// </summary>
        private bool First = true;
        public override void OnStart()
        {
            baitanPanel = base.GetComponent<BaitanPanel>();
            GridParent = UnityTools.FindTheChild("Content", transform).transform;
            // Shared shop data, not copies: selling lowers Num on these objects, which RefreshData
            // then shows.
            ShopDataList = mFacade.ReturnNeedAttrPanelLanguagePack<ShopData>(GameUIPanel.ShopPanel);
            BagGrids = UnityTools.FindChildComponent<Transform>("Grids", transform);
            InitShopList();
            First = false;
            baitanPanel.SetMoney(0);
            baitanPanel.SetTime(currentTime);
        }
        private void OnEnable()
        {
            if (!First)
            {
                InitShopList();
                baitanPanel.SetMoney(0);
                baitanPanel.SetTime(currentTime);
            }
        }
        private void InitShopList()
        {
            foreach (var data in ShopDataList)
            {
                // Only Shop-type entries go on the stall, and id 38 is left out.
                if (data.type == ShopPanelType.Shop && data.id != 38)
                {
                    // Pool key 5 holds stall entries, and BackPool returns them under the same
                    // key. Bag entries use key 6.
                    var go = GameObjectPool._Instance.GetObject(5);
                    go.SetActive(true);
                    go.transform.SetParent(GridParent);
                    BaitanAttr attr = go.GetComponent<BaitanAttr>();
                    attr.InjectCallBackg(OnClickCallBack);
                    attr.SetAttrValue(data, baitanPanel.GetNeedText());
                    AttrList.Add(attr);
                }
            }
        }
        /// <summary>
        /// Adds one pooled bag entry (key 6) per bag item. Call BagHide before calling this again,
        /// or the entries will be listed twice.
        /// </summary>
        public void BagCreate()
        {
            foreach (var item in mPlayerManager.GetBagList())
            {
                var go = GameObjectPool._Instance.GetObject(6);
                go.SetActive(true);
                go.transform.SetParent(BagGrids);
                go.GetComponent<BagAttr2>().SetAttrValue(item);
                BagAttrList.Add(go);
            }
        }
        public void BagHide()
        {
            // Returning to the pool and then clearing leaves BagAttrList empty, ready for the next
            // BagCreate.
            foreach (var item in BagAttrList)
            {
                GameObjectPool._Instance.ReturnPool(6, item);
            }
            BagAttrList.Clear();
        }
        public void NextTime()
        {
            baitanPanel.HideShop();
            // The += goes through the property, so SetOver runs with the new time before the label
            // is updated.
            CurrentTime += 1;
            baitanPanel.SetTime(currentTime);
            // If the player lacks item 14, Random.Range(0, 101) gives 0..100, so 31 of the 101
            // values close the panel early with message 26.
            if (!mPlayerManager.ItemCheck(14) && UnityEngine.Random.Range(0, 101) <= 30)
            {
                mFacade.PopPanel();
                mFacade.ShowMessagePanel(27, 0);
            }
        }
        public void OnMapClick(int id)
        {
            baitanPanel.ShowShopScenes();
            switch (id)
            {
                case 0:
                    SetShuma();
                    break;
                case 1:
                    SetZahuo();

                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rain cuts earnings by 10%, truncated: Money 155 becomes (int)139.5 = 139.
        /// </summary>
        public void OverClick()
        {
            var income = Money;
            if (mPlayerManager.GetWeather() == Weather.Rain)
            {
                income = (int)(income * 0.9f);
            }
            mPlayerManager.MoneyAdd(income);
            mFacade.PopPanel();
            mFacade.ShowMessagePanel(26, income);
        }
        /// <summary>
        /// Needs an entry to have been clicked first, so that CurrentData is set. Only the first
        /// bag item whose id matches is used.
        /// </summary>
        public void OnSellClick(int value)
        {
            foreach (var item in mPlayerManager.GetBagList())
            {
                if (item.id == CurrentData.id)
                {
                    // Selling takes value from both the bag item and the shop data, then adds Sell
                    // × value: Sell 20 and value 3 add 60 to Money.
                    if (value <= item.Num)
                    {
                        mFacade.ShowMessagePanel(23, CurrentData.Sell * value);
                        item.Num -= value;
                        CurrentData.Num -= value;
                        RefreshData();
                        Money += CurrentData.Sell * value;
                        baitanPanel.SetMoney(Money);
                    }
                    else
                    {
                        mFacade.ShowMessagePanel(24, 0);
                    }
                    return;
                }
            }
            // Reached only when no bag item matches the selected id.
            mFacade.ShowMessagePanel(25, 0);
        }
        /// <summary>
        /// Passes the buy value for this spot and time (Morning 0, Afternoon 2, Night 3) to every
        /// entry. Any other time leaves the values unchanged.
        /// </summary>
        private void SetShuma()
        {
            CurrentType = BaitanType.Shuma;
            switch (CurrentTime)
            {
                case DayTime.Morning:
                    SetRandomValue(0);
                    break;
                case DayTime.Afternoon:
                    SetRandomValue(2);
                    break;
                case DayTime.Night:
                    SetRandomValue(3);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The same as SetShuma, but with values Morning 3, Afternoon 1, Night 0.
        /// </summary>
        private void SetZahuo()
        {
            CurrentType = BaitanType.Zahuo;
            switch (CurrentTime)
            {
                case DayTime.Morning:
                    SetRandomValue(3);
                    break;
                case DayTime.Afternoon:
                    SetRandomValue(1);
                    break;
                case DayTime.Night:
                    SetRandomValue(0);
                    break;
                default:
                    break;
            }
        }
        private void SetRandomValue(int value)
        {
            foreach (var attr in AttrList)
            {
                attr.SetBuyValue(value, CurrentType);
            }
        }
        private void SetOver()
        {
            // Any time whose enum value is above 2 ends the day on the panel.
            if ((int)currentTime > 2)
            {
                baitanPanel.SetOver();
            }
        }
        /// <summary>
        /// Injected into every entry in InitShopList, so a click on any entry lands here.
        /// </summary>
        private void OnClickCallBack(ShopData data)
        {
            CurrentData = data;
            baitanPanel.SetSellPanel(CurrentData);
        }
        private void RefreshData()
        {
            foreach (var attr in AttrList)
            {
                attr.Refresh();
            }
        }
        private void BackPool()
        {
            foreach (var attr in AttrList)
            {
                GameObjectPool._Instance.ReturnPool(5, attr.gameObject);
            }
            AttrList.Clear();
        }
        /// <summary>
        /// Clears the takings and the selection, and sets the time back through the setter. It then
        /// returns the stall entries, so OnEnable starts from a fresh list.
        /// </summary>
        private void OnDisable()
        {
            Money = 0;
            CurrentData = null;
            CurrentTime = DayTime.Morning;
            BackPool();
        }
    }
}
