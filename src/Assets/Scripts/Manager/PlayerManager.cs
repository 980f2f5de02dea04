/*
 * Holds the current player's state. Attributes and money sit in a PlayerDataProxy, and action
 * points, day, work state and weather in a GameSystemDataProxy. The manager also keeps the bag,
 * the stock list, the step count and a daily work flag. CreateOrLoadPlayer fills all of it at once
 * and must run after OnInit, which fetches the EventManager that receives the event data.
 * NextDayLogic drives the daily cycle: it resets action points, advances the day, rolls new
 * weather and fades the screen. Advancing the day also resets daily EventManager flags and may end
 * the game. OnEnding picks one of nine ending numbers from money and the six attributes.
 */
using Global;
using Global.JsonType;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Manager
{
    public class PlayerManager : IBaseManager
    {
        #region 字段
        //玩家数据
        private PlayerDataProxy PlayerData;
        //系统信息数据
        private GameSystemDataProxy SystemData;

        /// <summary>
        /// DayAdd clears this flag at the start of every new day; it is set through the IsWork
        /// property.
        /// </summary>
        private bool isWork;

        //玩家背包
        private List<ShopData> BagList;

        //股票数据
        private List<StockData> StockList;

        /// <summary>
        /// This field stays null until OnInit runs, and both CreateOrLoadPlayer and DayAdd
        /// dereference it.
        /// </summary>
        private EventManager eventManager;

        /// <summary>
        /// 财富目标数额
        /// </summary>
        public const int TargetMoney = StaticAndConstData.TARGET_MONEY;

        /// <summary>
        /// 当前步数
        /// </summary>
        private int CurrentStep = 0;
        #endregion

        #region 功能函数
        /// <summary>
        /// 玩家移动的步数
        /// </summary>
        public int PlayerStep { get => CurrentStep; set => CurrentStep = value; }
        public bool IsWork { get => isWork; set => isWork = value; }
        #endregion

        #region Constructor
        public PlayerManager(GameFacade facade) : base(facade)
        {

        }
        #endregion
        #region 事件函数
        public override void OnInit()
        {
            eventManager = mfacade.GetEventManager();
        }
        #endregion


        #region 操作函数
        /// <summary>
        /// 创建或者加载玩家
        /// </summary>
        /// <param name="name">玩家名字</param>
        /// <param name="Icon">icon名称</param>
        /// <param name="wenke">文科得分</param>
        /// <param name="yishu">艺术得分</param>
        /// <param name="tiyu">体育得分</param>
        /// <param name="like">社交得分</param>
        /// <param name="jisuanji">计算机得分</param>
        /// <param name="jingji">金融得分</param>
        /// <param name="money">钱</param>
        /// <param name="actionpoint">行动点</param>
        /// <param name="day">天数</param>
        /// <param name="workstate">工作状态</param>
        /// <param name="weather">天气状态</param>
        /// <param name="isWork">是否已经工作</param>
        /// <param name="bag">背包</param>
        public void CreateOrLoadPlayer(string name, string Icon, int wenke, int yishu, int tiyu, int like, int jisuanji, int jingji, int money, int actionpoint, int day, GameEnum.WorkState workstate, GameEnum.Weather weather, bool isWork, List<ShopData> bag, List<StockData> stock, int step, EventData data)
        {
            // Fresh proxies replace the old ones rather than updating them, so a reference to the
            // previous PlayerData or SystemData no longer reflects the player. The bag and stock
            // fields keep the caller's own list objects, so AddInBag, UseItem and ClearShopData
            // change the caller's list as well.
            PlayerData = new PlayerDataProxy(name, Icon, wenke, yishu, tiyu, like, jisuanji, jingji, money);
            SystemData = new GameSystemDataProxy(actionpoint, day, workstate, weather);

            this.isWork = isWork;
            BagList = bag;
            StockList = stock;

            PlayerStep = step;

            // Event state is restored in the same call, which keeps EventManager in step with the
            // loaded player.
            eventManager.LoadEventData(data);
        }

        /// <summary>
        /// 玩家属性增加
        /// </summary>
        /// <param name="type">属性类型</param>
        /// <param name="value">增加值</param>
        public void PlayerAttrTypeAdd(GameEnum.AttrType type, int value)
        {
            // AttrType.Null, and any value without a case, falls through and leaves every
            // attribute unchanged.
            switch (type)
            {
                case GameEnum.AttrType.Wenke:
                    this.WenkeAdd(value);
                    break;
                case GameEnum.AttrType.Like:
                    this.LikeAdd(value);
                    break;
                case GameEnum.AttrType.Yishu:
                    this.YishuAdd(value);
                    break;
                case GameEnum.AttrType.Tiyu:
                    this.TiyuAdd(value);
                    break;
                case GameEnum.AttrType.Jingji:
                    this.JingjiAdd(value);
                    break;
                case GameEnum.AttrType.Jisuanji:
                    this.JisuanjiAdd(value);
                    break;
            }
        }

        /// <summary>
        /// 获取玩家名字
        /// </summary>
        public string GetPlayerName()
        {
            return PlayerData.PlayerName;
        }

        /// <summary>
        /// 获取股票列表
        /// </summary>
        public List<StockData> GetStockList()
        {
            return this.StockList;
        }

        /// <summary>
        /// 设置股票数据
        /// </summary>
        public void SetStockList(List<StockData> list)
        {
            this.StockList = list;
        }

        /// <summary>
        /// 是否有这个道具
        /// </summary>
        public bool ItemCheck(int id)
        {
            // An item counts as present by id alone; the entry's Num is not looked at.
            if (BagList.Count <= 0)
            {
                return false;
            }
            foreach (var item in BagList)
            {
                if (item.id == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取玩家背包数据
        /// </summary>
        public List<ShopData> GetBagList()
        {
            // Creates an empty bag on demand so callers always get a list. The other bag methods
            // expect BagList to be set already, by CreateOrLoadPlayer, SetBagList or this call.
            if (BagList == null)
            {
                BagList = new List<ShopData>();
            }
            return BagList;
        }

        /// <summary>
        /// 在背包中增加道具
        /// </summary>
        public void AddInBag(ShopData data)
        {
            // Items stack by id. With {id 16, Num 2} in the bag, adding {id 16, Num 3} leaves one
            // entry with Num 5, and the passed object is not stored. A new id stores the passed
            // object itself, so later changes to that object change the bag.
            var found = false;
            foreach (var item in BagList)
            {
                if (item.id == data.id)
                {
                    item.Num += data.Num;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                BagList.Add(data);
            }
        }

        /// <summary>
        /// 清楚背包
        /// </summary>
        public void ClearShopData()
        {
            // Removes every entry whose type is 0 and keeps the rest. The indexes are collected
            // first and removed from the back: with type-0 entries at 1 and 3, removing 3 and then
            // 1 keeps index 1 pointing at the right entry.
            var tmpList = new List<int>();
            for (int i = 0; i < BagList.Count; i++)
            {
                if (BagList[i].type == 0)
                {
                    tmpList.Add(i);
                }
            }
            for (int t = tmpList.Count - 1; t >= 0; t--)
            {
                BagList.RemoveAt(tmpList[t]);
            }
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public bool UseItem(int id, int num = 1)
        {
            // Only the first entry with the id is checked. If it holds fewer than num, the method
            // returns false and changes nothing; if it holds exactly num, that entry is removed.
            ShopData data = null;
            foreach (var item in BagList)
            {
                if (item.id == id)
                {
                    if (item.Num - num < 0)
                    {
                        return false;
                    }
                    else if (item.Num - num > 0)
                    {
                        return true;
                    }
                    else if (item.Num - num == 0)
                    {
                        data = item;
                        break;
                    }
                }
            }
            BagList.Remove(data);
            return true;
        }

        /// <summary>
        /// 设置玩家背包数据
        /// </summary>
        public void SetBagList(List<ShopData> data)
        {
            BagList = data;
        }

        /// <summary>
        /// 获取Icon名称
        /// </summary>
        public string GetIconName()
        {
            return PlayerData.Icon;
        }

        public int GetWenkeValue()
        {
            return PlayerData.GetWenke();
        }

        public void WenkeMinus(int value)
        {
            PlayerData.WenkeMinus(value);
        }

        public void WenkeAdd( int value)
        {
            PlayerData.WenkeAdd(value);
        }

        public int GetLikeValue()
        {
            return PlayerData.GetLike();
        }

        public void LikeMinus(int value)
        {
            PlayerData.LikeMinus(value);
        }

        public void LikeAdd( int value)
        {
            PlayerData.LikeAdd(value);
        }

        public int GetYishuValue()
        {
            return PlayerData.GetYishu();
        }

        public void YishuMinus(int value)
        {
            PlayerData.YishuMinus(value);
        }

        public void YishuAdd( int value)
        {
            PlayerData.YishuAdd(value);
        }

        public int GetTiyuValue()
        {
            return PlayerData.GetTiyu();
        }

        public void TiyuMinus(int value)
        {
            PlayerData.TiyuMinus(value);
        }

        public void TiyuAdd( int value)
        {
            PlayerData.TiyuAdd(value);
        }

        public int GetJingjiValue()
        {
            return PlayerData.GetJingji();
        }

        public void JingjiMinus(int value)
        {
            PlayerData.JingjiMinus(value);
        }

        public void JingjiAdd( int value)
        {
            PlayerData.JingjiAdd(value);
        }

        public int GetJisuanjiValue()
        {
            return PlayerData.GetJisuanji();
        }

        public void JisuanjiMinus(int value)
        {
            PlayerData.JisuanjiMinus(value);
        }

        public void JisuanjiAdd( int value)
        {
            PlayerData.JisuanjiAdd(value);
        }

        /// <summary>
        /// 获取金钱数额
        /// </summary>
        public int GetMoney()
        {
            return PlayerData.GetMoney();
        }

        /// <summary>
        /// 扣钱
        /// </summary>
        /// <param name="value">用于判定扣费是否成功</param>
        public bool MoneyMinus(int value)
        {
            // The returned flag comes straight from PlayerDataProxy.MoneyMinus and tells the
            // caller whether the deduction succeeded.
            return PlayerData.MoneyMinus(value);
        }

        /// <summary>
        /// 赚钱
        /// </summary>
        public void MoneyAdd(int value)
        {
            PlayerData.MoneyAdd(value);
        }


        public void RefreshPlayerData()
        {
            PlayerData.DisPlayAllOriginalValues();
        }

        /// <summary>
        /// 行动点增加
        /// </summary>
        public void ActionAdd(int value)
        {
            SystemData.ActionPointAdd(value);
        }

        /// <summary>
        /// 行动点较少
        /// </summary>
        public bool ActionMinus(int value)
        {
            return SystemData.ActionPointMinus(value);
        }

        /// <summary>
        /// 重置行动点
        /// </summary>
        public void ActionPointReset()
        {
            // Assigns the starting value from StaticAndConstData directly, replacing the current
            // count instead of adding to it.
            SystemData.ActionPoint = StaticAndConstData.ORIGINAL_ACTION_POINT;
        }

        /// <summary>
        /// 获取当前行动点
        /// </summary>
        public int GetActionPoint()
        {
            return SystemData.GetActionPoint();
        }

        public GameEnum.Weather GetWeather()
        {
            return SystemData.GetWeather();
        }

        public void SetWeather( GameEnum.Weather weather)
        {
            SystemData.SetWeather(weather);
        }

        /// <summary>
        /// 随机生成天气
        /// </summary>
        public void RandomWeather()
        {
            // Range(0, 101) yields one of 101 equally likely integers, 0 to 100. Values 0–89 give
            // Sun, 91–95 Rain and 96–98 BigRain. The remaining three values, 90, 99 and 100, reach
            // the else branch and give BigWind.
            var random = UnityEngine.Random.Range(0, 101);
            if (random < 90)
            {
                SetWeather(GameEnum.Weather.Sun);
            }
            else if (random > 90 && random <= 95)
            {
                SetWeather(GameEnum.Weather.Rain);
            }
            else if (random > 95 && random <= 98)
            {
                SetWeather(GameEnum.Weather.BigRain);
            }
            else
            {
                SetWeather(GameEnum.Weather.BigWind);
            }
        }

        /// <summary>
        /// 过天天数增加
        /// </summary>
        public void DayAdd(int value = 1)
        {
            SystemData.DayAdd(value);
            // The ending fires once GetDay() reports more than 364 after the increment. OnEnding
            // does not stop the method, so the flags below are still reset on the final day.
            if (GetDay() > 364)
            {
                OnEnding();
            }
            this.IsWork = false;
            
            // Study and BtnShow are switched back on each day. XiuShiCount and CantWorkCount grow
            // by one for every day on which Xiushi still holds or CanWork is still false.
            eventManager.Study = true;
            eventManager.BtnShow = true;
            if (eventManager.Xiushi)
            {
                eventManager.XiuShiCount++;
            }
            if (eventManager.CanWork==false)
            {
                eventManager.CantWorkCount++;
            }
        }

        public void NextDayLogic(int value=1)
        {
            // Action points are reset first. The day advance may then already push OverPanel, and
            // the weather roll and the 2-second fade run after it in either case.
            ActionPointReset();
            DayAdd(value);
            RandomWeather();
            mfacade.Fade(2, true);
        }

        public int GetDay()
        {
            return SystemData.GetDay();
        }

        public GameEnum.WorkState GetWorkState()
        {
            return SystemData.WorkState;
        }

        public void SetWorkState(GameEnum.WorkState state)
        {
            SystemData.SetWorkState(state);
        }


        public void RefreshValue()
        {
            SystemData.DisPlayAllOriginalValues();
        }

        private void OnEnding()
        {
            // The current panel is popped before OverPanel is pushed on top. The OverPanel entry
            // must carry a View.OverPanel component, because the as-cast yields null otherwise.
            mfacade.PopPanel();
            var overPanel = mfacade.PushPanel(GameEnum.GameUIPanel.OverPanel) as View.OverPanel;

            // Money below TargetMoney gives ending 1. With enough money, all six attributes above
            // 299 give 9, all six above 199 give 3 to 8 from the highest attribute, and anything
            // else gives 2. Example: enough money and every attribute at 250 reaches
            // GetMaxAttrEnd.
            if (GetMoney() >= TargetMoney)
            {
                if (AttrJudge(299))
                {
                    overPanel.SetEnd(9);
                }
                else
                {
                    overPanel.SetEnd(EndJudage(199));
                }
            }
            else
            {
                overPanel.SetEnd(1);
            }
        }

        private bool AttrJudge(int threshold)
        {
            // The test is strictly greater than, so an attribute exactly at the threshold fails; a
            // value of 299 does not pass AttrJudge(299).
            if(GetWenkeValue()>threshold&&GetLikeValue()>threshold&&GetJingjiValue()>threshold&&GetJisuanjiValue()>threshold&&GetYishuValue()>threshold&&GetTiyuValue()>threshold)
            {
                return true;
            }
            return false;
        }

        private int EndJudage(int threshold)
        {
            // This is the same six-way test as AttrJudge, so EndJudage(199) passes only when every
            // attribute is at least 200.
            if (GetWenkeValue() > threshold && GetLikeValue() > threshold && GetJingjiValue() > threshold && GetJisuanjiValue() > threshold && GetYishuValue() > threshold && GetTiyuValue() > threshold)
            {
                return GetMaxAttrEnd();
            }
            return 2;
        }

        private int GetMaxAttrEnd()
        {
            var dic = new Dictionary<GameEnum.AttrType, int>{ 
                { GameEnum.AttrType.Wenke,GetWenkeValue()},
                {GameEnum.AttrType.Like,GetLikeValue() },
                {GameEnum.AttrType.Jisuanji,GetJisuanjiValue() },
                {GameEnum.AttrType.Jingji,GetJingjiValue() },
                {GameEnum.AttrType.Tiyu,GetTiyuValue() },
                {GameEnum.AttrType.Yishu,GetYishuValue() }
            };

            // Example: Wenke 350, Tiyu 420 and the rest at 250 give a max of 420; only the Tiyu
            // pair matches, so the ending is 6.
            var max = dic.Max(x => x.Value);

            // The 0 is always overwritten, because max is one of the dictionary's own values and
            // every key has a case, so the result is 3 to 8.
            int end = 0;
            foreach(var pair in dic)
            {
                // On a tie every tied pair matches and the one the loop reaches last sets end; for
                // example, Wenke and Tiyu both at the max yield whichever of 3 or 6 is visited
                // later.
                if (pair.Value == max)
                {
                    switch (pair.Key)
                    {
                        case GameEnum.AttrType.Wenke:
                            end = 3;
                            break;
                        case GameEnum.AttrType.Like:
                            end = 4;
                            break;
                        case GameEnum.AttrType.Yishu:
                            end = 5;
                            break;
                        case GameEnum.AttrType.Tiyu:
                            end = 6;
                            break;
                        case GameEnum.AttrType.Jisuanji:
                            end = 7;
                            break;
                        case GameEnum.AttrType.Jingji:
                            end = 8;
                            break;
                    }
                }
            }

            return end;
        }

        public override void Destroy()
        {
            // Only the two proxies are dropped; the bag, the stock list, the step count and the
            // event manager reference stay set.
            PlayerData = null;
            SystemData = null;

        }
        #endregion
    }
}
