/*
 * Plain data classes marked Serializable so Unity's serializer can read and write their public
 * fields. They cover UI text, panel paths, language packs, attribute definitions, work, shop,
 * stock, event state and save slots. Wrapper classes such as UILanguageList and UIPanelDic hold a
 * single list, so a whole collection can be loaded as one object. No type carries logic beyond
 * constructors that copy arguments into fields.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Global
{
    namespace JsonType
    {
        /// <summary>
        /// 语言，json不支持二维数组，所以把需要的对应在同一个unity编辑器中
        /// </summary>
        [System.Serializable]
        public class UILanguage
        {
            public string GameUIPanel;//当前UI界面
            public List<string> ComponentText;//对应的UI名字列表
        }
        [System.Serializable]
        public class UILanguageList
        {
            /// <summary>
            /// Wrapper whose only field is the list of per-panel text entries.
            /// </summary>
            public List<UILanguage> UILanguages;
        }

        /// <summary>
        /// UI面板
        /// </summary>
        [System.Serializable]
        public class LoadUI
        {
            public string UIType;
            public string UIPath;
        }

        [System.Serializable]
        public class UIPanelDic
        {
            /// <summary>
            /// Wrapper whose only field is the list of panel entries.
            /// </summary>
            public List<LoadUI> UIList;
        }
        /// <summary>
        /// 语言包
        /// </summary>
        [System.Serializable]
        public class LanguageDic
        {
            public string LanguageName;
            public string LanguagePath;
        }
        /// <summary>
        /// 语言包
        /// </summary>
        [System.Serializable]
        public class LanguageGame
        {
            public string LanguageName;
            public string AttrPanel;
            public string LanguagePath;
        }
        [System.Serializable]
        public class AttrLanguage
        {
            public string AttrLanuageType;
            /// <summary>
            /// BlackHandle and BlueHandle index this list with the same index used for their event
            /// lists, so its entries must follow their InitEvent order.
            /// </summary>
            public List<string> AttrTypeValue;
        }

        [System.Serializable]
        public class AttrJson
        {
            public int id;
            public string AttrType;
            public string AttrName;
            public string Content;
            /// <summary>
            /// StudyAttr displays this as the needed points and passes it to the confirmation
            /// prompt.
            /// </summary>
            public int ReduceAction;
            /// <summary>
            /// MinAdd and MaxAdd are displayed together as the gain range in StudyAttr.
            /// </summary>
            public int MinAdd;
            public int MaxAdd;
            public int Money;
        }

        [System.Serializable]
        public class SaveData
        {
            public int id;
            public string PlayerName;
            public string Icon;
            public int Wenke;
            public int Like;
            public int Yishu;
            public int Tiyu;
            public int Jingji;
            public int Jisuanji;
            public int Money;
            public int ActionPoint;
            public int Day;
            public GameEnum.WorkState WorkState;
            public GameEnum.Weather Weather;
            public string SaveTime;
            public bool IsWork;
            /// <summary>
            /// BagList holds ShopData entries and StockList holds StockData entries, both defined
            /// below.
            /// </summary>
            public List<ShopData> BagList;
            public List<StockData> StockList;
            public int Step;
            public EventData EventData;
            /// <summary>
            /// Copies each argument into its field. The two lists and EventData are stored by
            /// reference, so later changes to the passed objects also appear in this save data.
            /// </summary>
            public SaveData(int id, string name, string icon, int wenke, int like, int yishu, int tiyu, int jingji,
                            int jisuanji, int money, int action, int day, GameEnum.WorkState state, GameEnum.Weather weather,
                string saveTime, bool iswork, List<ShopData> BagList, List<StockData> Stock, int step,EventData eventdata)
            {
                this.id = id;
                this.PlayerName = name;
                this.Icon = icon;
                this.Wenke = wenke;
                this.Like = like;
                this.Yishu = yishu;
                this.Tiyu = tiyu;
                this.Jingji = jingji;
                this.Jisuanji = jisuanji;
                this.Money = money;
                this.ActionPoint = action;
                this.Day = day;
                this.WorkState = state;
                this.Weather = weather;
                this.SaveTime = saveTime;
                this.IsWork = iswork;
                this.BagList = BagList;
                this.StockList = Stock;
                this.Step = step;
                this.EventData = eventdata;
            }

        }

        [System.Serializable]
        public class WorkData
        {
            public int id;
            public GameEnum.WorkType type;
            public string WorkName;
            /// <summary>
            /// Each NeedAttr field pairs with the data field of the same number.
            /// </summary>
            public GameEnum.AttrType NeedAttr1;
            public int data1;
            public GameEnum.AttrType NeedAttr2;
            public int data2;
            public GameEnum.AttrType NeedAttr3;
            public int data3;
            public int ActionPoint;
            public int Money;
        }

        [System.Serializable]
        public class ShopData
        {
            public int id;
            public GameEnum.ShopPanelType type;
            public string IconName;
            public string ShopName;
            public string ShopDetail;
            public int Buy;
            public int Sell;
            public bool CanSell;
            public int Num;
            public GameEnum.BaitanType BaiTan;
        }
        [System.Serializable]
        public class StockData
        {
            public int id; 
            public string stockName;
            public int Min; 
            public int Max; 
            public int Interval; 
            public int Price;
            public float Quotation;
            public GameEnum.StockState State;
            public int Count;
            /// <summary>
            /// BlackHandle sets this to 0 for the stocks with id 9 and 10.
            /// </summary>
            public int BuyMoney;
        }
        [System.Serializable]
        public class EventData
        { 
            /// <summary>
            /// BtnShow, CanWork and Study start as true through field initializers; the other
            /// fields start as false or 0.
            /// </summary>
            public bool BtnShow=true;
            public bool Xiushi;
            public int XiushiCount;
            public int XiushiTarget;
            public bool CanWork=true;
            public int CanWorkCount;
            public int CanWorkTarget;
            public bool Study=true;
            /// <summary>
            /// Keeps the field initializer defaults.
            /// </summary>
            public EventData()
            {

            }
            /// <summary>
            /// Overwrites every field, including the three that otherwise default to true.
            /// </summary>
            public EventData(
             bool show,bool xiushi,int xiushicount,int xiushitarget,bool canwork,
             int canworkcount,int canworktarget, bool study)
            {
                this.BtnShow = show;
                    this.Xiushi= xiushi;
                    this.XiushiCount=xiushicount;
                    this.XiushiTarget=xiushitarget;
                    this.CanWork= canwork;
                    this.CanWorkCount= canworkcount;
                    this.CanWorkTarget= canworktarget;
                    this.Study= study;
            }           

        } 
        [System.Serializable]
        public class IntroduceData
        {
            public string Title; 
            public string Content;
        }
    }
}
