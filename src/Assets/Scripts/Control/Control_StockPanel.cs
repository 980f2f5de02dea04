/*
 * Runs a stock market screen. Each StockAttr child is bound to the player's stock with the same
 * id. A coroutine refreshes prices every RefreshTime seconds and pauses while the player's own
 * holdings are shown. BuyStock and SellStock change share counts, the average buying price and the
 * player's money directly on the list objects. OnDisable hands the list back to the player
 * manager.
 */
using Global;
using Global.JsonType;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Control
{
    public class Control_StockPanel : BaseControl
    {
        List<StockData> StockList;

        List<GameObject> MyStock = new List<GameObject>();

        StockAttr[] Attrs;

        View.StockPanel stockPanel;

        GameObject MyPanel;

        int RefreshTime = 10;

        /// <summary>
        /// While true, the countdown stops counting, so prices freeze.
        /// </summary>
        bool _pause;

        public bool Pause { get => _pause; set => _pause = value; }

        Manager.PlayerManager playerManager;

        List<AttrLanguage> Language;

        #region 生命周期

        public override void OnStart()
        {
            stockPanel = GetComponent<View.StockPanel>();
            MyPanel = UnityTools.FindTheChild("MyPanel",transform);

            playerManager = mFacade.GetPlayerManager();

            Attrs = GetComponentsInChildren<StockAttr>();

            StockList = playerManager.GetStockList();

            InitStock();

            SetRefreshTime();

            // Starts the first refresh cycle; each cycle starts the next one.
            StartCoroutine(Daojishi());

            MyPanel.SetActive(false);
        }


        private void OnEnable()
        {
            // Language is loaded first because InitStock reads it, including when OnStart is
            // called from here.
            Language = mFacade.GetAttrLanguagePack();

            // A missing view reference means OnStart has not run yet. It runs here instead and
            // already loads the list, binds the rows and starts the timer, so the rest is skipped.
            if (!stockPanel)
            {
                OnStart();

                return;
            }

            SetRefreshTime();

            StockList = playerManager.GetStockList();//读档后玩家的股票数据已换成新的

            InitStock();

            StartCoroutine(Daojishi());

        }

        IEnumerator Daojishi()
        {
            // Example: with RefreshTime 15, prices change after 15 unpaused seconds. Paused
            // seconds still pass but are not counted.
            int secondsLeft = RefreshTime;


            while (secondsLeft > 0)
            {
                yield return new WaitForSeconds(1.0f);
                if(!Pause)
                {
                secondsLeft--;
                stockPanel.SetTimer(secondsLeft);
                }
                
            }

            Refresh();

            // Each refresh starts a new cycle, which reads RefreshTime again.
            StartCoroutine(Daojishi());
        }

        public void Refresh()
        {
            foreach (var attr in Attrs)
            {
                // Stocks in the broke state are no longer refreshed.
                if(attr.StockData.State != GameEnum.StockState.broke)
                {
                    attr.Refresh();
                }
            }
        }

        public void InitMyStock()
        {
            // Previous rows go back to pool 4 before the list is rebuilt, so rows are not
            // duplicated.
            ClearStock();

            foreach (var stock in StockList)
            {
                if(stock.Count > 0)
                {
                    var go = GameObjectPool._Instance.GetObject(4);
                    go.SetActive(true);

                    go.transform.SetParent(MyPanel.transform);

                    // Stock ids start at 1, hence id - 1 into the name list. Entry 1 of list 7
                    // labels owned rows, and InitStock uses entry 0 for market rows.
                    go.GetComponent<MyStockAttr>().SetAttr(stock,Language[6].AttrTypeValue[stock.id -1],Language[7].AttrTypeValue[1]);
                    go.GetComponent<MyStockAttr>().InjectCallBack(stockPanel.SetSellPanel);
                    MyStock.Add(go);
                }
            }
        }

        private void InitStock()
        {
            foreach (var attr in Attrs)
            {
                foreach (var stock in StockList)
                {
                    if(attr.id == stock.id)
                    {
                        attr.SetAttrValue(stock,Language[6].AttrTypeValue[stock.id-1],Language[7].AttrTypeValue[0]);

                        // Clicking a market row opens the buy panel through the view.
                        attr.InjectAction(stockPanel.SetBuyPanel);

                        break;
                    }
                }
            }
        }

        #endregion

        #region 按钮

        public void OnStockClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);

            MyPanel.SetActive(false);

            Pause = false;
        }

        public void OnMyClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
            MyPanel.SetActive(true);

            // Prices freeze while the holdings view is open and resume when OnStockClick closes
            // it.
            Pause = true;

            InitMyStock();
            
        }
        #endregion

        public void BuyStock(int id,int num)
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);

            foreach (var stock in StockList)
            {
                if(stock.id == id)
                {
                    // Holdings change only when MoneyMinus returns true. Otherwise message 4 is
                    // shown and the holding stays as it was.
                    if (playerManager.MoneyMinus(num * stock.Price))
                    {
                        if (stock.Count > 0)
                        {

                            // The average buying price is weighted by share count. For example, 10
                            // shares at 20 plus 10 bought at 30 give (200 + 300) / 20 = 25. The
                            // average is computed with the old count before Count grows.
                            stock.BuyMoney = (stock.BuyMoney * stock.Count + stock.Price * num) / (stock.Count+num);

                        stock.Count += num;


                        }
                        else
                        {
                            // With no shares held, the buying price is simply the current price.
                            stock.Count = num;

                            stock.BuyMoney = stock.Price;
                        }
                    }
                    else
                    {
                        mFacade.ShowMessagePanel(4);
                    }

                    break;
                }
            }
        }

        public void SellStock(int id,int num)
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);

            foreach (var stock in StockList)
            {
                if(stock.id == id)
                {
                    // Selling more shares than are held does nothing and shows no message. A
                    // successful sale pays the current price per share and reports the income with
                    // message 15.
                    if(stock.Count >= num)
                    {
                        stock.Count -= num;

                        int income = stock.Price * num;

                        playerManager.MoneyAdd(income);

                        mFacade.ShowMessagePanel(15, income);

                        break;

                    }
                }
            }
        }

        private void SetRefreshTime()
        {
            // Checks the strongest item first, which gives the shortest period. With none held,
            // RefreshTime keeps its current value, which starts at 10.
            if (playerManager.ItemCheck((int)BonusItem.ItemId.StockFasterD)) { RefreshTime = 10; return; }
            if(playerManager.ItemCheck((int)BonusItem.ItemId.StockFasterc)) { RefreshTime = 15; return; }
            if (playerManager.ItemCheck((int)BonusItem.ItemId.StockFasterb)) { RefreshTime = 20; return; }
            if (playerManager.ItemCheck((int)BonusItem.ItemId.StockFastera)) { RefreshTime = 25; return;}
        }

        private void ClearStock()
        {

            if(MyStock.Count > 0)
            {
                foreach (var go in MyStock)
                {
                    GameObjectPool._Instance.ReturnPool(4,go);
                }
                MyStock.Clear();
            }
        }



        private void OnDisable()
        {
            Pause = false;

            // The edited list is handed back to the player manager when the panel closes.
            playerManager.SetStockList(StockList);

            MyPanel.SetActive(false);
        }
    }
}
