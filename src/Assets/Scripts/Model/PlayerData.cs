/*
 * Stores the player's name, icon, six numeric attributes and money, and publishes each change on a
 * static event. Every property setter sends its name and new value as a MessageValues to whoever
 * subscribes to event_PlayerData. The constructors fill the fields directly and send nothing.
 * PlayerDataProxy adds add and subtract helpers that work through those setters, so each
 * adjustment produces exactly one message. The Add helpers cap attributes at 999, and the Minus
 * helpers floor them at 0.
 */
using Global;

namespace Model
{
    public class PlayerData
    {
        private string _PlayerName;
        private string _Icon;
        private int _WenKe;
        private int _Yishu;
        private int _Tiyu;
        private int _Like;
        private int _Jisuanji;
        private int _Jingji;
        private int _Money;
        /// <summary>
        /// The event is static, so one subscriber list serves every PlayerData instance and
        /// listeners must unsubscribe themselves to be released.
        /// </summary>
        public static event StaticAndConstData.del_GamePlayerData event_PlayerData;
        public string PlayerName
        {
            get
            {
                return _PlayerName;
            }
            set
            {
                _PlayerName = value;
                AddInEvent("PlayerName", PlayerName);
            }
        }
        public string Icon
        {
            get
            {
                return _Icon;
            }
            set
            {
                _Icon = value;
                AddInEvent("Icon", Icon);
            }
        }
        /// <summary>
        /// Each numeric property follows this same pattern: store the value, then announce it under
        /// a name equal to the property name.
        /// </summary>
        public int Wenke
        {
            get
            {
                return _WenKe;
            }
            set
            {
                _WenKe = value;
                AddInEvent("Wenke", Wenke);
            }
        }
        public int Yishu
        {
            get
            {
                return _Yishu;
            }
            set
            {
                _Yishu = value;
                AddInEvent("Yishu", Yishu);
            }
        }
        public int Tiyu
        {
            get
            {
                return _Tiyu;
            }
            set
            {
                _Tiyu = value;
                AddInEvent("Tiyu", Tiyu);
            }
        }
        public int Like
        {
            get
            {
                return _Like;
            }
            set
            {
                _Like = value;
                AddInEvent("Like", Like);
            }
        }
        public int Jisuanji
        {
            get
            {
                return _Jisuanji;
            }
            set
            {
                _Jisuanji = value;
                AddInEvent("Jisuanji", Jisuanji);
            }
        }
        public int Jingji
        {
            get
            {
                return _Jingji;
            }
            set
            {
                _Jingji = value;
                AddInEvent("Jingji", Jingji);
            }
        }
        public int Money
        {
            get
            {
                return _Money;
            }
            set
            {
                _Money = value;
                AddInEvent("Money", Money);
            }
        }
        /// <summary>
        /// Leaves the name and icon null and every number at zero.
        /// </summary>
        public PlayerData() { }
        /// <summary>
        /// Fields are set directly, so construction raises no events; DisPlayAllOriginalValues
        /// publishes them afterwards.
        /// </summary>
        public PlayerData(string Name, string icon, int wenke, int yishu, int tiyu, int like, int jisuanji, int jingji, int money)
        {
            _PlayerName = Name;
            _Icon = icon;
            _WenKe = wenke;
            _Yishu = yishu;
            _Tiyu = tiyu;
            _Like = like;
            _Jisuanji = jisuanji;
            _Jingji = jingji;
            _Money = money;
        }
        /// <summary>
        /// Nothing is sent while no one has subscribed.
        /// </summary>
        private void AddInEvent(string MessageName, object data)
        {
            if (event_PlayerData != null)
            {
                event_PlayerData(new StaticAndConstData.MessageValues(MessageName, data));
            }
        }

    }
    /// <summary>
    /// The Get methods simply return the property, and every change goes through a setter, so each
    /// adjustment reaches event_PlayerData.
    /// </summary>
    public class PlayerDataProxy : PlayerData
    {
        public PlayerDataProxy(string Name, string icon, int wenke, int yishu, int tiyu, int like, int jisuanji, int jingji, int money)
        : base(Name, icon, wenke, yishu, tiyu, like, jisuanji, jingji, money) { }

        public void WenkeAdd(int value)
        {

            // Caps the sum at 999: with 990 and an increase of 20, the sum 1010 exceeds the cap
            // and Wenke becomes 999. The other attribute Add methods follow the same rule.
            if ((Wenke + value) > 999)
            {
                Wenke = 999;
                return;
            }
            Wenke += value;
        }

        public void WenkeMinus(int value)
        {
            // Floors at 0: with 5 and a decrease of 8, the result -3 is replaced by 0. An exact
            // result of 0 also takes this branch, with the same outcome.
            if ((Wenke - value) <= 0)
            {
                Wenke = 0;
                return;
            }
            Wenke -= value;
        }

        public int GetWenke()
        {
            return Wenke;
        }

        public void YishuAdd(int value)
        {
            if ((Yishu + value) > 999)
            {
                Yishu = 999;
                return;
            }
            Yishu += value;
        }

        public void YishuMinus(int value)
        {
            if ((Yishu - value) <= 0)
            {
                Yishu = 0;
                return;
            }
            Yishu -= value;
        }

        public int GetYishu()
        {
            return Yishu;
        }

        public void TiyuAdd(int value)
        {
            if ((Tiyu + value) > 999)
            {
                Tiyu = 999;
                return;
            }
            Tiyu += value;
        }

        public void TiyuMinus(int value)
        {
            if ((Tiyu - value) <= 0)
            {
                Tiyu = 0;
                return;
            }
            Tiyu -= value;
        }

        public int GetTiyu()
        {
            return Tiyu;
        }

        public void LikeAdd(int value)
        {
            if ((Like + value) > 999)
            {
                Like = 999;
                return;
            }
            Like += value;
        }

        public void LikeMinus(int value)
        {
            if ((Like - value) <= 0)
            {
                Like = 0;
                return;
            }
            Like -= value;
        }
        public int GetLike()
        {
            return Like;
        }

        public void JisuanjiAdd(int value)
        {
            if ((Jisuanji + value) > 999)
            {
                Jisuanji = 999;
                return;
            }
            Jisuanji += value;
        }

        public void JisuanjiMinus(int value)
        {
            if ((Jisuanji - value) <= 0)
            {
                Jisuanji = 0;
                return;
            }
            Jisuanji -= value;
        }

        public int GetJisuanji()
        {
            return Jisuanji;
        }

        public void JingjiAdd(int value)
        {
            if ((Jingji + value) > 999)
            {
                Jingji = 999;
                return;
            }
            Jingji += value;
        }

        public void JingjiMinus(int value)
        {
            if((Jingji-value)<=0)
            {
                Jingji = 0;
                return;
            }
            Jingji -= value;
        }

        public int GetJingji()
        {
            return Jingji;
        }

        /// <summary>
        /// Money has no upper cap, unlike the six attributes.
        /// </summary>
        public void MoneyAdd(int value)
        {
            Money += value;
        }

        public bool MoneyMinus(int value)
        {
            // Rejects overspending instead of clamping: with 50 and a cost of 80, it returns false
            // and Money stays at 50, so callers can test whether a purchase went through.
            if ((Money - value) < 0)
            {
                return false;
            }
            // Money - value was already checked above, so this subtraction leaves Money at zero or
            // above.
            Money -= value;
            return true;
        }

        public int GetMoney()
        {
            return Money;
        }

        public void DisPlayAllOriginalValues()
        {
            // Each self-assignment runs its setter, publishing all nine current values so a new
            // listener can populate itself.
            PlayerName = PlayerName;
            Wenke = Wenke;
            Yishu = Yishu;
            Tiyu = Tiyu;
            Like = Like;
            Jingji = Jingji;
            Jisuanji = Jisuanji;
            Money = Money;
            Icon = Icon;
        }
    }
}
