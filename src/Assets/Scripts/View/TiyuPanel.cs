/*
 * Runs the sports screen. Btn_Start disables itself and calls control_tiyuPanel.Daojishi. The
 * controller reports back through SetMingci for the rank and SetOver, which shows the Jiesuan
 * result panel. Jiesuan is hidden at init and again on disable, and OnDisable also re-enables
 * Btn_Start so the next opening allows a new run. Btn_Exit and Btn_Close both pop the panel.
 */
using Control;
using Global;
using UnityEngine;
using UnityEngine.UI;

//体育界面
namespace View
{
    public class TiyuPanel : IBaseUI
    {
        Text Txt_Title;
        Text Txt_Mingci;
        Text Txt_Attr;
        Text Txt_End;
        Text Txt_Result;
        Button Btn_Start;
        Button Btn_Exit;
        Button Btn_Close;

        GameObject Jiesuan;

        Control_TiyuPanel control_tiyuPanel;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.TiyuPanel;
        }
        public override void OnInit()
        {
            control_tiyuPanel = GetComponent<Control_TiyuPanel>();
            // The controller is started before the child lookups.
            control_tiyuPanel.OnStart();
            #region 结算界面
            Jiesuan = transform.Find("Jiesuan").gameObject;
            // These two are searched from the panel root, not from Jiesuan.
            Txt_End = UnityTools.FindChildComponent<Text>("Txt_End", transform);
            Txt_Result = UnityTools.FindChildComponent<Text>("Txt_Result", transform);
            #endregion

            Txt_Attr = UnityTools.FindChildComponent<Text>("Txt_Attr", transform);
            Txt_Mingci = UnityTools.FindChildComponent<Text>("Txt_Mingci", transform);
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Btn_Start = UnityTools.FindChildComponent<Button>("Btn_Start", transform);
            Btn_Exit = UnityTools.FindChildComponent<Button>("Btn_Exit", transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", transform);

            Jiesuan.SetActive(false);
            BtnInit();
        }


        void BtnInit()
        {
            Btn_Exit.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });

            Btn_Start.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
                // Stays disabled to block repeat starts until OnDisable turns it back on.
                Btn_Start.interactable = false;
                control_tiyuPanel.Daojishi();
            });
            Btn_Close.onClick.AddListener(() =>
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
                mUIMananger.PopUIPanel();
            });

        }
        public override void LanguageSet()
        {
            base.LanguageSet();

            Txt_Title.text = language.ComponentText[0];
            // Two lines: entry 2 with the sports value from the player manager, then entry 3 with
            // the controller's item bonus text.
            Txt_Attr.text = language.ComponentText[2] + mFacade.GetPlayerManager().GetTiyuValue() + "\n" + language.ComponentText[3] + control_tiyuPanel.ItemBonusText();
            Txt_End.text = language.ComponentText[4];
            Btn_Start.GetComponentInChildren<Text>().text = language.ComponentText[5];
            Btn_Exit.GetComponentInChildren<Text>().text = language.ComponentText[7];
        }


        public void SetMingci(int num)
        {
            // Uses entry 1, the same prefix that starts the first line of SetOver.
            Txt_Mingci.text = language.ComponentText[1] + num;
        }


        /// <summary>
        /// 设置结算界面
        /// </summary>
        public void SetOver(int num, int money)
        {
            Jiesuan.SetActive(true);
            // For example, num 3 and money 200 give prefix1 + "3", a newline, then prefix6 +
            // "200".
            Txt_Result.text = language.ComponentText[1] + num + "\n" + language.ComponentText[6] + money;
        }

        private void OnDisable()
        {
            Jiesuan.SetActive(false);
            // Resetting here lets the next opening start a fresh run.
            Btn_Start.interactable = true;
        }
    }
}
