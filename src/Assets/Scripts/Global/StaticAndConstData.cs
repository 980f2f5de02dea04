/*
 * Holds shared constants: audio clip names, a message type with delegate signatures for player and
 * system data messages, and default game values. It also provides a helper that picks a random
 * song name.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Global
{
    public class StaticAndConstData
    {
        #region 音频类型名字

        public const string AUDIO_BUTTON_EFFECT = "Button";
        public const string AUDIO_BACKGROUND_MUSIC = "Background";
        public const string AUDIO_TIPS_SHADOW = "Tips";
        public const string AUDIO_TIMER = "Daojishi";
        public const string AUDIO_SING_TOUCH = "Gu";
        public const string AUDIO_EVENT = "Event";
        public const string AUDIO_RANDOM_CLICK = "Random";
        /// <summary>
        /// Static and mutable, unlike the constants above; ReturnSingName draws from its current
        /// contents.
        /// </summary>
        public static List<string> SINGPANEL_MUSIC = new List<string>() { "sing1", "sing2", "sing3", "sing4", "sing5" };

        #endregion
        #region 消息驱动键
        /// <summary>
        /// Key and payload pair that the constructor sets once and the properties expose read-only.
        /// </summary>
        public class MessageValues
        {
            string _Key;
            object _Values;

            public string Key { get { return _Key; } }
            public object Values { get { return _Values; } }

            public MessageValues(string key, object Values)
            {
                this._Key = key;
                this._Values = Values;
            }

        }

        /// <summary>
        /// 玩家数据委托
        /// </summary>
        /// <param name="kv"></param>
        public delegate void del_GamePlayerData(MessageValues kv);
        /// <summary>
        /// 系统数据委托
        /// </summary>
        /// <param name="kv"></param>
        public delegate void del_GameSystemData(MessageValues kv);
        #endregion
        #region 游戏默认信息
        public const int ORIGINAL_MONEY = 1000;
        public const int ORIGINAL_ACTION_POINT = 6;
        public const int ORIGINAL_DAY = 1;
        public const int TARGET_MONEY = 500000;
        public const GameEnum.WorkState ORIGINAL_WORK_STATE = GameEnum.WorkState.无业游民;
        public const GameEnum.Weather ORIGINAL_WEATHER = GameEnum.Weather.Sun;
        public const int ORIGINAL_MONTHMONEY = 0;
        #endregion
        public static string ReturnSingName()
        {
            // Integer Random.Range excludes Count, so any of the five names can be returned with
            // equal chance. An empty list would make the indexer throw.
            return SINGPANEL_MUSIC[UnityEngine.Random.Range(0, SINGPANEL_MUSIC.Count)];
        }


    }
}
