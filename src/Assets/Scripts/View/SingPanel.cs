using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace View
{
    /// <summary>
    /// 歌唱大赛界面
    /// </summary>
    public class SingPanel : IBaseUI
    {
        private Text Txt_Title;//标题文本
        private Text Txt_Combo;//连击文本
        private Text Txt_Nandu;//难度文本
        private Text Txt_Point;//积分文本
        private Text Txt_Timer;//时间文本

        private Text Txt_End;//结束文本
        private Text Txt_Result;//游戏结果文本

        private Button Btn_Start;//开始按钮
        private Button Btn_Left;//左边按钮
        private Button Btn_Right;//右边按钮
        private Button Btn_Close;//关闭按钮
        private Button Btn_Exit;//退出按钮

        private GameObject Mask;//遮罩层
        private GameObject Jiesuan;//结算界面

        private Control.Control_SingPanel control_singPanel;

        public override void InitType()
        {
            _UIPanelType = Global.GameEnum.GameUIPanel.SingPanel;
        }

        public override void OnInit()
        {
            control_singPanel = GetComponent<Control.Control_SingPanel>();

            // The controller starts before the child lookups, so its OnStart cannot use these
            // fields.
            control_singPanel.OnStart();
            Txt_Title = Global.UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Combo = Global.UnityTools.FindChildComponent<Text>("Txt_Combo", transform);
            Txt_Nandu = Global.UnityTools.FindChildComponent<Text>("Txt_Nandu", transform);
            Txt_Point = Global.UnityTools.FindChildComponent<Text>("Txt_Point", transform);
            Txt_Timer = Global.UnityTools.FindChildComponent<Text>("Txt_Timer", transform);

            Btn_Start = Global.UnityTools.FindChildComponent<Button>("Btn_Start", transform);
            Btn_Left = Global.UnityTools.FindChildComponent<Button>("Btn_Left", transform);
            Btn_Right = Global.UnityTools.FindChildComponent<Button>("Btn_Right", transform);
            Btn_Close = Global.UnityTools.FindChildComponent<Button>("Btn_Close", transform);
            Btn_Exit = Global.UnityTools.FindChildComponent<Button>("Btn_Exit", transform);

            Txt_End = Global.UnityTools.FindChildComponent<Text>("Txt_End", transform);
            Txt_Result = Global.UnityTools.FindChildComponent<Text>("Txt_Result", transform);

            Mask = Global.UnityTools.FindTheChild("Mask", transform);
            Jiesuan = Global.UnityTools.FindTheChild("Jiesuan", transform);

            // Result view and mask stay hidden until SetResult.
            Jiesuan.SetActive(false);
            Mask.SetActive(false);

            BtnInit();
        }

        public override void LanguageSet()
        {
            base.LanguageSet();

            Txt_Title.text = language.ComponentText[0];
            Txt_Timer.text = language.ComponentText[1];
            Txt_Combo.text = language.ComponentText[2];
            Txt_Nandu.text = language.ComponentText[3];
            Txt_Point.text = language.ComponentText[4];

            Btn_Start.GetComponentInChildren<Text>().text = language.ComponentText[5];
            Btn_Exit.GetComponentInChildren<Text>().text = language.ComponentText[10];

            // Any language switch also resets the shown combo to 0, points to 0 and difficulty to
            // 1.
            SetComboText(0);
            SetPoint(0);
            SetNandu(1);
        }

        private void BtnInit()
        {
            Btn_Close.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // Message 13 confirmation. On confirm it pops two panels, this one and the one
                // beneath it.
                mFacade.ShowXunWenMessage(delegate {
                    mUIMananger.PopUIPanel();
                    mUIMananger.PopUIPanel();
                }, 13);
            });
            Btn_Exit.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });

            Btn_Start.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                // Start and Close stay locked for the rest of the round. Only OnDisable unlocks
                // them, so the result's Exit button is the way out.
                Btn_Start.interactable = false;
                Btn_Close.interactable = false;
                control_singPanel.Daojishi();
            }); 

            BtnInitEvent(Btn_Left, control_singPanel.LeftClick);
            BtnInitEvent(Btn_Right, control_singPanel.RightClick);
        }

        /// <summary>
        /// Wraps a controller action so the click sound always plays before it.
        /// </summary>
        private void BtnInitEvent(Button btn,UnityAction action)
        {
            btn.onClick.AddListener(delegate
            {
                mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);
                action.Invoke();
            });
        }

        /// <summary>
        /// 连击文本
        /// </summary>
        /// <param name="num"></param>
        public void SetComboText(int num)
        {
            // Label plus number, e.g. 7 gives the combo label followed by "7". The other setters
            // use the same pattern.
            Txt_Combo.text = language.ComponentText[2] + num;
        }

        /// <summary>
        /// 分数文本
        /// </summary>
        /// <param name="point"></param>
        public void SetPoint(int point)
        {
            Txt_Point.text = language.ComponentText[4] + point;
        }

        /// <summary>
        /// 难度文本
        /// </summary>
        /// <param name="level"></param>
        public void SetNandu(int level)
        {
            Txt_Nandu.text = language.ComponentText[3] + level;
        }

        /// <summary>
        /// 时间文本
        /// </summary>
        /// <param name="time"></param>
        public void SetTime(int time)
        {
            Txt_Timer.text = language.ComponentText[1] + time;
        }

        /// <summary>
        /// 设置结束后游戏界面
        /// </summary>
        /// <param name="max"></param>
        /// <param name="point"></param>
        /// <param name="money"></param>
        public void SetResult(int max,int point, int money)
        {
            Mask.SetActive(true);
            Jiesuan.SetActive(true);
            Txt_End.text = language.ComponentText[6];
            // Three lines: best combo, points and money, labelled by entries 7, 8 and 9.
            Txt_Result.text = language.ComponentText[7] + max +"\n" +language.ComponentText[8]+ point + "\n" + language.ComponentText[9] + money;
        }

        private void OnDisable()
        {
            // Restores a fresh state for the next opening: buttons unlocked, counters zeroed,
            // result hidden.
            Btn_Start.interactable = true;
            Btn_Close.interactable = true;
            SetComboText(0);
            SetPoint(0);
            Mask.SetActive(false);
            Jiesuan.SetActive(false);
        }
    }
}
