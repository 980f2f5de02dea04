using Global;
using Global.JsonType;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Control
{
    public class Control_StockPanel : BaseControl
    {
        List<StockData> List;

        List<GameObject> MyStock = new List<GameObject>();

        StockAttr[] Attrs;

        View.StockPanel stockPanel;

        GameObject MyPanel;

        int RefreshTime = 10;

        bool _pause;

        public bool Pause { get => _pause; set => _pause = value; }

        Manager.PlayerManager playerManager;

        List<AttrLanguage> list;

        #region 生命周期

        public override void OnStart()
        {
            stockPanel = GetComponent<View.StockPanel>();
            MyPanel = UnityTools.FindTheChild("MyPanel",transform);

            playerManager = mFacade.GetPlayerManager();

            Attrs = GetComponentsInChildren<StockAttr>();

            List = playerManager.GetStockList();

            InitStock();

            SetRefreshTime();

            StartCoroutine(Daojishi());

            MyPanel.SetActive(false);
        }


        private void OnEnable()
        {
            list = mFacade.GetAttrLanguagePack();

            if (!stockPanel)
            {
                OnStart();

                return;
            }

            SetRefreshTime();

            List = playerManager.GetStockList();//读档后玩家的股票数据已换成新的

            InitStock();

            StartCoroutine(Daojishi());

        }

        IEnumerator Daojishi()
        {
            int i = RefreshTime;


            while (i > 0)
            {
                yield return new WaitForSeconds(1.0f);
                if(!Pause)
                {
                i--;
                stockPanel.SetTimer(i);
                }
                
            }

            Refresh();

            StartCoroutine(Daojishi());
        }

        public void Refresh()
        {
            foreach (var s in Attrs)
            {
                if(s.StockData.State != GameEnum.StockState.broke)
                {
                    s.Refresh();
                }
            }
        }

        public void InitMyStock()
        {
            ClearStock();

            foreach (var s in List)
            {
                if(s.Count > 0)
                {
                    var obj = GameObjectPool._Instance.GetObject(4);
                    obj.SetActive(true);

                    obj.transform.SetParent(MyPanel.transform);

                    obj.GetComponent<MyStockAttr>().SetAttr(s,list[6].AttrTypeValue[s.id -1],list[7].AttrTypeValue[1]);
                    obj.GetComponent<MyStockAttr>().InjectCallBack(stockPanel.SetSellPanel);
                    MyStock.Add(obj);
                }
            }
        }

        private void InitStock()
        {
            foreach (var s in Attrs)
            {
                foreach (var d in List)
                {
                    if(s.id == d.id)
                    {
                        s.SetAttrValue(d,list[6].AttrTypeValue[d.id-1],list[7].AttrTypeValue[0]);

                        s.InjectAction(stockPanel.SetBuyPanel);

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

            Pause = true;

            InitMyStock();
            
        }
        #endregion

        public void BuyStock(int id,int num)
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);

            foreach (var s in List)
            {
                if(s.id == id)
                {
                    if (playerManager.MoneyPlus(num * s.Price))
                    {
                        if (s.Count > 0)
                        {

                            int temp = (s.BuyMoney * s.Count + s.Price * num) / (s.Count+num);

                            s.BuyMoney = temp;

                        s.Count += num;


                        }
                        else
                        {
                            s.Count = num;

                            s.BuyMoney = s.Price;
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

            foreach (var s in List)
            {
                if(s.id == id)
                {
                    if(s.Count >= num)
                    {
                        s.Count -= num;

                        int a = s.Price * num;

                        playerManager.MoneyAdd(a);

                        mFacade.ShowMessagePanel(15, a);

                        break;

                    }
                }
            }
        }

        private void SetRefreshTime()
        {
            if (playerManager.ItemCheck((int)MyEnum.AttrType.StockFasterD)) { RefreshTime = 10; return; }
            if(playerManager.ItemCheck((int)MyEnum.AttrType.StockFasterc)) { RefreshTime = 15; return; }
            if (playerManager.ItemCheck((int)MyEnum.AttrType.StockFasterb)) { RefreshTime = 20; return; }
            if (playerManager.ItemCheck((int)MyEnum.AttrType.StockFastera)) { RefreshTime = 25; return;}
        }

        private void ClearStock()
        {

            if(MyStock.Count > 0)
            {
                foreach (var o in MyStock)
                {
                    GameObjectPool._Instance.ReturnPool(4,o);
                }
                MyStock.Clear();
            }
        }



        private void OnDisable()
        {
            Pause = false;

            playerManager.SetStockList(List);

            MyPanel.SetActive(false);
        }
    }
}
