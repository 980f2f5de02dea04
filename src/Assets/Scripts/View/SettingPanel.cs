/*
 * Settings screen with two volume sliders, a language dropdown and a close button. Each slider
 * passes its value to the facade and swaps its own speaker image, then ChangeIcon picks one
 * summary icon from the pair of slider states. The dropdown lists the Language enum values in
 * numeric order and forwards the chosen index to the facade; LanguageSet only sets the four
 * captions.
 */
using System;
using System.Collections.Generic;
using Global;
using UnityEngine;
using UnityEngine.UI;
namespace View
{
    public class SettingPanel : IBaseUI
    {
        private Text Txt_Setting, Txt_BG, Txt_SG, Txt_Language;
        private Image Img_Bg, Img_Sg;
        private Slider Sli_Bg, Sli_Sg;
        private Image Icon;
        private Dropdown Sel_Language;
        private Button Btn_Close;
        /// <summary>
        /// Filled outside this code and indexed 0 to 7 below, so it needs at least eight sprites: 0
        /// to 3 for the summary icon, 4 and 5 for the background slider, 6 and 7 for the effect
        /// slider.
        /// </summary>
        public List<Sprite> MusicSprites;
        public override void InitType()
        {
            _UIPanelType = GameEnum.GameUIPanel.SettingPanel;

        }

        public override void OnInit()
        {
            Img_Bg = UnityTools.FindChildComponent<Image>("Img_Bg",this.transform); 
            Img_Sg = UnityTools.FindChildComponent<Image>("Img_SG", this.transform); 
            Txt_Setting= UnityTools.FindChildComponent<Text>("Txt_Setting", this.transform);
            Txt_BG= UnityTools.FindChildComponent<Text>("Txt_BG", this.transform);
            Txt_SG = UnityTools.FindChildComponent<Text>("Txt_SG", this.transform);
            Txt_Language = UnityTools.FindChildComponent<Text>("Txt_Language", this.transform);
            Sli_Bg= UnityTools.FindChildComponent<Slider>("Sli_Bg", this.transform);
            Sli_Sg= UnityTools.FindChildComponent<Slider>("Sli_SG", this.transform);
            Icon= UnityTools.FindChildComponent<Image>("Icon", this.transform);
            Sel_Language= UnityTools.FindChildComponent<Dropdown>("Sel_Language", this.transform);
            Btn_Close = UnityTools.FindChildComponent<Button>("Btn_Close", this.transform);

            Sli_Bg.onValueChanged.AddListener(OnBgSliderChange);
            Sli_Sg.onValueChanged.AddListener(OnSgSliderChange);
            Btn_Close.onClick.AddListener(OnCloseClick);
            InitLanguageValueInDrop();
            Sel_Language.onValueChanged.AddListener(OnDropDownChange);
        }

        public override void LanguageSet()
        {
            base.LanguageSet();
            Txt_Setting.text = language.ComponentText[0];
            Txt_BG.text= language.ComponentText[1];
            Txt_SG.text = language.ComponentText[2];
            Txt_Language.text = language.ComponentText[3];
        }
        private void OnCloseClick()
        {
            mFacade.PlayEffectSound(GameEnum.EffectClip.Button);
            mUIMananger.PopUIPanel();
        }
        private void OnBgSliderChange(float value)
        {
            // Reads the slider rather than the parameter, which hold the same number here; zero or
            // below shows sprite 5, anything above shows sprite 4.
            if (Sli_Bg.value <= 0)
            {
                Img_Bg.sprite = MusicSprites[5];
            }
            else
            {
                Img_Bg.sprite = MusicSprites[4];
            }
            mFacade.SetBgSoundSize(Sli_Bg.value);
            ChangeIcon();
        }
        private void InitLanguageValueInDrop()
        {
            List<string> options = new List<string>();
            // Enum.GetValues returns the values sorted by their numeric value, so dropdown option
            // i is the i-th language in that order.
            foreach (var lang in Enum.GetValues(typeof(GameEnum.Language)))
            {
                // The Chinese entry gets its own display label in place of its enum name; every
                // other entry shows its enum name.
                if (lang.ToString() == "Chinese")
                {
                    options.Add("简体中文");
                }
                else { options.Add(lang.ToString()); }
            }
            Sel_Language.AddOptions(options);
        }
        private void OnSgSliderChange(float value)
        {
            // Same pattern as the background slider: sprite 7 at zero or below, sprite 6
            // otherwise.
            if (Sli_Sg.value <= 0)
            {
                Img_Sg.sprite = MusicSprites[7];
            }
            else
            {
                Img_Sg.sprite = MusicSprites[6];
            }
            mFacade.SetEffectSoundSize(Sli_Sg.value);
            ChangeIcon();
        }
        private void ChangeIcon()
        {
            // Four cases from the two sliders: both above zero gives sprite 3, only background
            // above zero gives 1, only effect above zero gives 2, both at zero or below gives 0.
            if (Sli_Sg.value > 0 && Sli_Bg.value > 0)
            {
                Icon.sprite = MusicSprites[3];
            }
            else if (Sli_Sg.value <= 0 && Sli_Bg.value > 0)
            {
                Icon.sprite = MusicSprites[1];
            }
            else if (Sli_Sg.value > 0 && Sli_Bg.value <= 0)
            {
                Icon.sprite = MusicSprites[2];
            }
            else
                Icon.sprite = MusicSprites[0];
        }

        private void OnDropDownChange(int index)
        {
            // The dropdown index is passed as the language value, which lines up only while the
            // enum values run 0, 1, 2 in order; the next line then sets the dropdown to what the
            // facade reports, and Unity raises onValueChanged again only if that number differs
            // from the current selection.
            mFacade.SetLanguage(Sel_Language.value);
            Sel_Language.value= (int)mFacade.GetCurrentLanguage();
        }
    }

}
