/*
 * Runs the title screen by finding its buttons, title and a star image, binding the start,
 * continue and settings actions, and spinning the star in a coroutine. Start replaces this panel
 * with the player creation panel and triggers a fade. Continue pushes the save panel on top, puts
 * its controller into start-screen mode and runs its load action shortly after. Settings pushes
 * the settings panel over this one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace View
{
    /// <summary>
    /// 开始页面
    /// </summary>
    public class StartPanel : IBaseUI
    {
        /// <summary>
        /// 开始游戏按钮
        /// </summary>
        private Button Btn_StartGame;
        /// <summary>
        /// 继续游戏按钮
        /// </summary>
        private Button Btn_ContinueGame;
        /// <summary>
        /// 游戏设置按钮
        /// </summary>
        private Button Btn_GameSetting;
        /// <summary>
        /// 标题
        /// </summary>
        private Text Txt_Title;

        private Image Img_Star;

        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.StartPanel;
        }

        public override void OnInit()
        {
            Img_Star = Global.UnityTools.FindChildComponent<Image>("Star", transform);
            Btn_StartGame = Global.UnityTools.FindChildComponent<Button>("Btn_StartGame", this.transform);
            Btn_StartGame.onClick.AddListener(OnStartClick);
            Btn_ContinueGame = Global.UnityTools.FindChildComponent<Button>("Btn_ContinueGame", this.transform);
            Btn_ContinueGame.onClick.AddListener(OnContinueClick);
            Btn_GameSetting = Global.UnityTools.FindChildComponent<Button>("Btn_GameSetting", this.transform);
            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Text_Title", this.transform);
            Btn_GameSetting.onClick.AddListener(delegate {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mUIMananger.PushUIPanel(Global.GameEnum.GameUIPanel.SettingPanel);
            });
            // The coroutine is started by name, so renaming StarRotate means changing this string
            // too.
            StartCoroutine("StarRotate");
        }

        /// <summary>
        /// 开始游戏按钮事件
        /// </summary>
        private void OnStartClick()
        {
            mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
            //打开创建玩家UI界面
            mUIMananger.PopUIPanel();
            // The start panel was popped just above, so the creation panel replaces it instead of
            // stacking on top of it.
            mUIMananger.PushUIPanel(Global.GameEnum.GameUIPanel.PlayerCreatePanel);
            //播放字幕 转场动画
            mFacade.Fade(2, true);

        }

        /// <summary>
        /// 继续游戏事件
        /// </summary>
        private void OnContinueClick()
        {
            mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
            // PushUIPanel returns the pushed panel, and its GameObject carries the save controller
            // configured below.
            GameObject savePanel = mUIMananger.PushUIPanel(Global.GameEnum.GameUIPanel.SavePanel).gameObject;
            Control.Control_SavePanel control = savePanel.GetComponent<Control.Control_SavePanel>();
            control.SetStartPanel();
            // Invoke calls OnLoadClick by name 0.01 seconds later instead of directly, so it runs
            // on a later frame, after SetStartPanel.
            control.Invoke("OnLoadClick", 0.01f);
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Btn_StartGame.GetComponent<Text>().text = language.ComponentText[1];
            Btn_ContinueGame.GetComponent<Text>().text = language.ComponentText[2];
            Btn_GameSetting.GetComponent<Text>().text = language.ComponentText[3];
        }

        private IEnumerator StarRotate()
        {
            float value = 0;
            while (true)
            {
                // The loop ends for good once the star is inactive in the hierarchy, and nothing
                // here restarts it.
                if (!Img_Star.gameObject.activeInHierarchy)
                    yield break;
                yield return new WaitForSeconds(Time.deltaTime);
                // Each step waits one frame's deltaTime and adds deltaTime times 30 degrees, about
                // 30 degrees per second. At a deltaTime of 0.02 a step adds 0.6 degrees. The Z
                // angle keeps growing and is never reduced.
                value += Time.deltaTime * 30;
                Img_Star.transform.localEulerAngles = new Vector3(0, 0, value);
            }
        }
    }
}
