/*
 * Declares the shared enums and constants the managers use to name resources, UI panels, player
 * attributes, languages, weather, times of day, work and stock states. It also holds a
 * BonusItem.ItemId table of item ids. Several member names are compared as strings against JSON
 * data: UIManager and LanguageManager match GameUIPanel and Language names through Enum.GetName or
 * ToString, so renaming a member breaks those lookups without any compile error. Event and ItemId
 * fix their members to explicit numbers that their summaries tie to indexes and shop ids.
 */
namespace Global
{
    namespace GameEnum
    {
        /// <summary>
        /// 资源类型枚举
        /// </summary>
        public enum ObjectType
        {
            Icon,
            Audio,
            Animation,
            Sprite,
            Prefab
        }

        #region 系统枚举资源
        /// <summary>
        /// 游戏各界面标签名
        /// </summary>
        public enum GameUIPanel
        {
            /// <summary>
            /// Each name must equal the UIType string of an entry in UIPath.json for UIManager to
            /// find the prefab, and the GameUIPanel or AttrPanel strings in the language data for
            /// LanguageManager lookups.
            /// </summary>
            StartPanel,
            PlayerCreatePanel,
            SettingPanel,
            MainPanel,
            PlayerPanel,
            TipsPanel,
            VideoPanel,
            XunWenPanel,
            StudyPanel,
            SavePanel,
            WorkPanel,
            ShopPanel,
            EarnPanel,
            BaitanPanel,
            MathPanel,
            TiyuPanel,
            SingPanel,
            StockPanel,
            ProgramPanel,
            ShufaPanel,
            StartAnimPanel,
            IntroducePanel,
            OverPanel,
        }

        /// <summary>
        /// 玩家可改变的属性
        /// </summary>
        public enum AttrType
        {
            /// <summary>
            /// Null takes 0, so the six real attributes run from Wenke = 1 to Jisuanji = 6.
            /// PlayerManager.PlayerAttrTypeAdd has no case for Null, so a Null attribute changes
            /// nothing.
            /// </summary>
            Null = 0,

            // 文科
            Wenke,

            // 情商
            Like,

            // 艺术
            Yishu,

            // 体育
            Tiyu,

            // 经济
            Jingji,

            // 电脑
            Jisuanji,
        }

        /// <summary>
        /// 游戏语言
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// LanguageManager compares these names, the non-Latin ones included, with the
            /// LanguageName fields of its path lists, so each must be spelled exactly as in that
            /// JSON. Chinese is value 0 and so is the value of an unset Language field.
            /// </summary>
            Chinese,
            English,
            日本語,
            한국어
        }

        public enum WorkType
        {

            GreenHand,
            Easy,
            Normal,
            High,
            Difficult,
            Final
        }

        public enum ShopPanelType
        {
            Shop,
            Earn,
            Bag
        }
        public enum BaitanType
        {
            Shuma,
            Zahuo,
            Other
        }

        /// <summary>
        /// 游戏状态
        /// </summary>
        public enum GameState
        {
            //等待状态
            Wait,

            //正在游戏
            Gaming,

            //游戏结束
            Over,

            //游戏胜利
            Win
        }
        #endregion
        /// <summary>
        /// 天气
        /// </summary>
        public enum Weather
        {
            //晒太阳
            Sun,

            //下雨
            Rain,

            //狂风暴雨
            BigRain,

            //凛冽狂风
            BigWind
        }

        /// <summary>
        /// 一天的时段枚举    
        /// </summary>
        public enum DayTime
        {
            //上午
            Morning,

            //下午
            Afternoon,

            //晚上
            Night,

            //深夜
            Midnight
        }

        /// <summary>
        /// 股票是否崩盘枚举类
        /// </summary>
        public enum StockState
        {
            //正常运行
            normal,

            //股市崩盘
            broke
        }

        /// <summary>
        /// 工作状态
        /// </summary>
        public enum WorkState
        {
            //无业
            无业游民 = 0,

            //自雇
            个体户 = 1,

            //就业
            就业 = 2

        }

        /// <summary>
        /// 音效名称(与StaticAndConstData中的名字一致)
        /// </summary>
        public static class EffectClip
        {
            /// <summary>
            /// These constants take their values from StaticAndConstData, so audio call sites can
            /// use a short name while each value is defined only once.
            /// </summary>
            public const string Button = StaticAndConstData.AUDIO_BUTTON_EFFECT;
            public const string Daojishi = StaticAndConstData.AUDIO_TIMER;
        }

        /// <summary>
        /// 地图事件在属性语言包中的下标
        /// </summary>
        public enum Event
        {
            BlackHandle = 12,
            BlueHandle = 13
        }

       

    }

    /// <summary>
    /// 赚钱游戏的加成道具(商店道具id)
    /// </summary>
    public class BonusItem
    {
        /// <summary>
        /// The numbers follow shop item ids, so the sequence has gaps, such as 19 and 27 to 34. A
        /// member can be cast to int and passed to PlayerManager.ItemCheck.
        /// </summary>
        public enum ItemId
        {
            Shufab = 16,
            Shufac = 17,
            ShufaCiD = 18,
            Shizhongb = 20,
            Shizhongc = 21,
            ShizhongD = 22,
            StockFastera = 23,
            StockFasterb = 24,
            StockFasterc = 25,
            StockFasterD = 26,
            Jisuanjib = 35,
            Jisuanjic = 36,
            JisuanjiD = 37
        }
    }
}
