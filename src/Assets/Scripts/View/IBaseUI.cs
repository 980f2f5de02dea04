/*
 * Base for every UI panel: Awake asks the subclass for its panel type through InitType, and Start
 * loads that panel's texts, runs OnInit, applies the language and marks the panel initialised.
 * Start reads the injected facade, so InjectAttr has to run before Start. Show records how many
 * panels the UI stack will hold once this one is pushed, and later shows re-apply the language so
 * that a switch made while the panel was hidden takes effect. GameData is read lazily and dropped
 * on every language load. LeaveWhenOnTop holds back a leave until the panels pushed above this one
 * are gone.
 */
using Global;
using Global.GameEnum;
using Global.JsonType;
using Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 所有UI界面的基类
    /// </summary>
    public abstract class IBaseUI : MonoBehaviour
    {
        /// <summary>
        /// Every facade lookup in this class is keyed by _UIPanelType, and Awake calls InitType
        /// before Start reads it.
        /// </summary>
        protected GameUIPanel _UIPanelType;
        protected GameFacade mFacade;
        protected UIManager mUIMananger;
        protected UILanguage language;
        protected List<AttrLanguage> AttrLanguage;
        private bool isInit = false;
        private List<AttrJson> gameData;
        /// <summary>
        /// Size of the UI stack, this panel included, taken when Show ran; TryLeave compares the
        /// live size to it.
        /// </summary>
        private int stackCountOnPush;
        private UnityAction leaveAction;

        /// <summary>
        /// 当前界面的数据(学习、视频界面),切换语言后重新读取
        /// </summary>
        public List<AttrJson> GameData
        {
            get
            {
                if (gameData == null)
                {
                    // Fetched on first use after each LoadLanguage, so the first read after a
                    // language switch returns the new language's data.
                    gameData = mFacade.ReturnNeedAttrPanelLanguagePack<AttrJson>(_UIPanelType);
                }
                return gameData;
            }
        }

        /// <summary>
        /// Start reads mFacade, so this must run before Unity calls Start; Awake needs neither
        /// field.
        /// </summary>
        public void InjectAttr(GameFacade facade, UIManager uiManager)
        {
            mFacade = facade;
            mUIMananger = uiManager;
        }

        private void Awake()
        {
            InitType();
        }

        //在推入界面之后初始化
        private void Start()
        {
            // Loaded before OnInit so that OnInit can already use language and AttrLanguage; the
            // base LanguageSet loads them again afterwards.
            LoadLanguage();
            OnInit();
            LanguageSet();
            // Set last, so a Show that runs before Start does not apply the language twice.
            isInit = true;
        }

        public abstract void InitType();

        public abstract void OnInit();

        /// <summary>
        /// 读取当前界面的语言
        /// </summary>
        public virtual void LanguageSet()
        {
            LoadLanguage();
        }

        protected void LoadLanguage()
        {
            language = mFacade.GetUILanguage(_UIPanelType);
            AttrLanguage = mFacade.GetAttrLanguagePack();
            gameData = null;
        }

        /// <summary>
        /// 刷新与属性有关的文字
        /// </summary>
        public virtual void LanguageAttrJudge() { }

        /// <summary>
        /// Example: with two panels already stacked, Show stores 3; if a tips panel is pushed
        /// later, the count becomes 4 and a pending leave waits until it is back at 3.
        /// </summary>
        public virtual void Show()
        {
            //推入栈之前调用,推入后栈中(含自身)的界面数
            stackCountOnPush = mUIMananger.GetStackCount() + 1;
            gameObject.SetActive(true);
            // On the first show this is skipped, because Start applies the language once the
            // object is active.
            if (isInit)
            {
                LanguageSet();
            }
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 离开界面;在它之后推入的界面还开着时,等它们都关闭再离开,免得关错界面
        /// </summary>
        protected void LeaveWhenOnTop(UnityAction leave)
        {
            leaveAction = leave;
            TryLeave();
        }

        private void TryLeave()
        {
            // Retries every 0.1 s through Invoke by method name, so TryLeave must keep its name
            // and take no parameters. A second LeaveWhenOnTop call made before the stack shrinks
            // replaces the stored action.
            if (mUIMananger.GetStackCount() > stackCountOnPush)
            {
                Invoke("TryLeave", 0.1f);
                return;
            }
            leaveAction();
        }

        /// <summary>
        /// 找到按钮并绑定点击事件(先播放按钮音效)
        /// </summary>
        protected Button BindButton(string name, UnityAction action)
        {
            var btn = UnityTools.FindChildComponent<Button>(name, transform);
            // The click sound starts before the panel's own action runs.
            btn.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(EffectClip.Button);
                action();
            });
            return btn;
        }

        /// <summary>
        /// 数据改变时刷新文本
        /// </summary>
        protected void RegisterEvent(Text text, string key, StaticAndConstData.MessageValues kv)
        {
            // Meant to be called for every data-change message: messages for other keys are
            // ignored, and so is a missing or destroyed Text, which Unity's bool conversion treats
            // as false.
            if (kv.Key == key && text)
            {
                text.text = kv.Values.ToString();
            }
        }

        /// <summary>
        /// 数据改变时刷新图片
        /// </summary>
        protected void RegisterImageEvent(Image image, string key, StaticAndConstData.MessageValues kv)
        {
            if (kv.Key == key && image)
            {
                // The message value is used as the sprite name of an icon.
                image.sprite = ObjectFactory.GetInstance.GetSpriteObject(kv.Values.ToString(), ObjectType.Icon);
            }
        }

        protected string TypeString(AttrType type)
        {
            // The attribute language pack is indexed by fixed list numbers: 1 for attribute types,
            // 2 for weather and 10 for work types. Within a list, the enum's integer value picks
            // the entry.
            return AttrLanguage[1].AttrTypeValue[(int)type];
        }

        protected string WorkTypeString(WorkType type)
        {
            return AttrLanguage[10].AttrTypeValue[(int)type];
        }

        protected string WeatherString(Weather weather)
        {
            return AttrLanguage[2].AttrTypeValue[(int)weather];
        }
    }
}
