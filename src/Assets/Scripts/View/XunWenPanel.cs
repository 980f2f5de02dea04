/*
 * Shows a confirmation dialog whose text comes from the attribute language pack and whose OK
 * button runs an action supplied by the caller. Either Show overload may be the first call. Each
 * one loads the language pack, initialises the panel if its children are not yet found, plays a
 * scale-up animation and rebinds OK. Cancel plays a jump animation and then pops the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Global;
using Global.GameEnum;


namespace View
{
    public class XunWenPanel : IBaseUI
    {
        private Text Txt_Title;
        private Text Txt_Content;
        private Button Btn_OK;
        private Button Btn_Cancel;
        private Image Background;
        public override void InitType()
        {
            _UIPanelType = GameUIPanel.XunWenPanel;
        }

        public override void OnInit()
        {
            Txt_Title = UnityTools.FindChildComponent<Text>("Txt_Title", transform);
            Txt_Content = UnityTools.FindChildComponent<Text>("Txt_Content", transform);
            Btn_OK = UnityTools.FindChildComponent<Button>("Btn_OK", transform);
            Btn_Cancel = UnityTools.FindChildComponent<Button>("Btn_Cancel", transform);
            Background = UnityTools.FindChildComponent<Image>("background", transform);
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Title.text = language.ComponentText[0];
            Btn_OK.GetComponentInChildren<Text>().text = language.ComponentText[1];
            Btn_Cancel.GetComponentInChildren<Text>().text = language.ComponentText[2];
            LanguageAttrJudge();
        }

        public override void LanguageAttrJudge()
        {

        }

        public void Show(int Actionvalue, UnityAction ut, int index)
        {
            AttrLanguage = mFacade.GetAttrLanguagePack();
            // A missing Text component tests false in Unity, so this looks up the children on
            // first use. Cancel is wired only in this branch, so repeated Show calls do not stack
            // its listener.
            if (!Txt_Content)
            {
                OnInit();
                Btn_Cancel.onClick.AddListener(CancelClick);
            }
            Background.transform.localScale = Vector3.zero;
            Background.transform.DOScale(1, 1f);
            // The index selects a message in pack entry 4, and the action value is appended to its
            // end.
            Txt_Content.text = AttrLanguage[4].AttrTypeValue[index] + Actionvalue;
            AddOkEvent(ut);
        }

        public void Show(UnityAction ut, int index)
        {
            AttrLanguage = mFacade.GetAttrLanguagePack();
            if (!Txt_Content)
            {
                OnInit();
                Btn_Cancel.onClick.AddListener(CancelClick);
            }
            Background.transform.localScale = Vector3.zero;
            Background.transform.DOScale(1, 1f);
            Txt_Content.text = AttrLanguage[4].AttrTypeValue[index];
            AddOkEvent(ut);
        }

        public void AddOkEvent(UnityAction btnevent)
        {
            // The click sound plays when the dialog is shown, not when OK is pressed.
            mFacade.PlayEffectSound(EffectClip.Button);
            Btn_OK.onClick.RemoveAllListeners();
            Btn_OK.onClick.AddListener(() =>
            {
                btnevent();
            });
        }

        private void CancelClick()
        {
            mFacade.PlayEffectSound(EffectClip.Button);
            // Jumps the background towards local (0, 5, 0) with a height of 10, making two jumps
            // over half a second, and pops the panel only once the jump finishes.
            Background.transform.DOLocalJump(new Vector3(0, 5, 0), 10, 2, 0.5f).OnComplete(() =>
            {
                mUIMananger.PopUIPanel();
            });
        }
    }
}
