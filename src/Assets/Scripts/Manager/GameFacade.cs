/*
 * Central MonoBehaviour that owns one instance each of the UI, event, audio, save, scene, language
 * and player managers, and routes calls from the rest of the game to them. Each manager is built
 * in the constructor with a reference back to this object, initialised in Awake and torn down in
 * OnDestroy. Awake stores the component in the static _Instance, which is how other code reaches
 * these methods. Most public methods pass their arguments to a single manager and return its
 * result unchanged, while the player and event managers are handed out directly.
 */
using Global;
using Global.GameEnum;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using View;

namespace Manager
{
    public class GameFacade : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, and OnDestroy does not reset it.
        /// </summary>
        public static GameFacade _Instance;
        private UIManager UIManager;
        private AudioManager audioManager;
        private SaveManager saveManager;
        private ScenesManager scenesManager;
        private LanguageManager languageManager;
        private PlayerManager playerManager;
        private EventManager eventManager;
        /// <summary>
        /// Only constructs the managers and gives each of them this facade; their OnInit calls wait
        /// until Awake.
        /// </summary>
        public GameFacade()
        {
            UIManager = new UIManager(this);
            eventManager = new EventManager(this);
            audioManager = new AudioManager(this);
            saveManager = new SaveManager(this);
            scenesManager = new ScenesManager(this);
            languageManager = new LanguageManager(this);
            playerManager = new PlayerManager(this);
        }
        private void Awake()
        {
            // Assigned before any OnInit, so a manager that reads GameFacade._Instance during its
            // own initialisation already finds this object.
            _Instance = this;
            UIManager.OnInit();
            audioManager.OnInit();
            saveManager.OnInit();
            scenesManager.OnInit();
            languageManager.OnInit();
            playerManager.OnInit();
            // The event manager is initialised last, even though the constructor creates it
            // second.
            eventManager.OnInit();
        }

        private void OnDestroy()
        {
            // Managers are destroyed in the same order that Awake initialises them, and the game
            // cache is cleared only after all of them.
            UIManager.Destroy();
            audioManager.Destroy();
            saveManager.Destroy();
            scenesManager.Destroy();
            languageManager.Destroy();
            playerManager.Destroy();
            eventManager.Destroy();
            UnityTools.ClearGameCache(false);
        }

        #region 音频相关操作

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="name">需要播放的音效名称</param>
        public void PlayEffectSound(string name)
        {
            audioManager.PlayUIEffect(name);
        }

        /// <summary>
        /// 设置游戏内音乐音量大小
        /// </summary>
        /// <param name="size">需要设置的大小(0~1)</param>
        public void SetBgSoundSize(float size)
        {
            audioManager.SetBgSoundSize(size);
        }

        /// <summary>
        /// 设置游戏内音效大小
        /// </summary>
        /// <param name="size">需要设置的大小(0~1)</param>
        public void SetEffectSoundSize(float size)
        {
            audioManager.SetEffectSoundSize(size);
        }

        /// <summary>
        /// 改变背景音
        /// </summary>
        /// <param name="name"></param>
        public AudioClip ChangeBackgroundMusic(string name)
        {
            return audioManager.ChangeBackgroundMusic(name);
        }
        #endregion

        #region 语言相关操作

        /// <summary>
        /// 设置游戏语言
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public void SetLanguage(int type)
        {
            // The int is cast straight to Language with no range check, so a value outside the
            // enum passes through as an unnamed Language value.
            languageManager.SetLanguage((Language)type);
        }

        /// <summary>
        /// 得到UI所需要的语言
        /// </summary>
        /// <param name="UIType"></param>
        /// <returns></returns>
        public UILanguage GetUILanguage(GameUIPanel UIType)
        {
            return languageManager.GetUILanguage(UIType);
        }

        /// <summary>
        /// 广播UI语言改变
        /// </summary>
        public void BroadCastUILangeuageChange()
        {
            // Only asks UIManager to broadcast the change; the language itself is set separately
            // through SetLanguage.
            UIManager.BroadCastLanguageChange();
        }

        /// <summary>
        /// 得到当前语言
        /// </summary>
        /// <returns></returns>
        public Language GetCurrentLanguage()
        {
            return languageManager.GetLanguage();
        }

        /// <summary>
        /// 外界获得语言包
        /// </summary>
        /// <returns></returns>
        public List<AttrLanguage> GetAttrLanguagePack()
        {
            return languageManager.GetAttrLanuagePack();
        }

        /// <summary>
        /// 给特定UI提供数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<T> ReturnNeedAttrPanelLanguagePack<T>(GameUIPanel type)
        {
            // The caller chooses T and it is passed through as is; LanguageManager decides which
            // element type fits a given panel.
            return languageManager.ReturnPanelNeedData<T>(type);
        }

        #endregion

        #region 存档接口
        public List<SaveData> GetSaveData()
        {
            return saveManager.GetSaveData();
        }

        public void SaveData(SaveData data)
        {
            saveManager.SaveData(data);
        }

        public SaveData LoadData(int id)
        {
            return saveManager.LoadData(id);
        }
        #endregion

        #region UI接口
        public IBaseUI PushPanel(GameUIPanel UIType)
        {
            // Returns whatever UI object UIManager gives back for the requested panel type.
            return UIManager.PushUIPanel(UIType);
        }
        public void PopPanel()
        {
            UIManager.PopUIPanel();
        }
        #endregion

        #region 场景接口
        public void Fade(float EffectTime = 2f, bool FadeIn = true)
        {
            // By default this runs a two-second effect in the fade-in direction; passing false for
            // FadeIn selects the other direction.
            scenesManager.Fade(EffectTime, FadeIn);
        }
        #endregion

        #region 提示接口

        public void ShowEventMessage(string text)
        {
            UIManager.ShowEventText(text);
        }

        /// <summary>
        /// 展示无识数据信息
        /// </summary>
        public void ShowMessagePanel(int index, int value = 0)
        {
            // When value is left out, 0 is passed on to UIManager.
            UIManager.ShowTipMessage(index, value);
        }

        /// <summary>
        /// 显示消息盒子(重载需要知道对应的属性)
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void ShowMessagePanel(int index, int value, AttrType type)
        {
            UIManager.ShowTipMessage(index, value, type);
        }

        /// <summary>
        /// 展示寻问按钮
        /// </summary>
        public void ShowXunWenMessage(int actionValue, UnityAction ut, int index)
        {
            UIManager.ShowXunWenMessage(actionValue, ut, index);
        }

        /// <summary>
        /// 展示寻问按钮
        /// </summary>
        public void ShowXunWenMessage(UnityAction ut, int index)
        {
            UIManager.ShowXunWenMessage(ut, index);
        }
        #endregion

        #region 外界数据接口

        /// <summary>
        /// Returns the live manager instance rather than a wrapper, so callers act on the same
        /// state the facade uses.
        /// </summary>
        public PlayerManager GetPlayerManager()
        {
            return playerManager;
        }

        public EventManager GetEventManager()
        {
            return eventManager;
        }


        #endregion


    }
}
