/*
 * Loads the text tables for each language and hands them to UI panels. OnInit reads three index
 * lists that map a language name to a JSON path; the third list also maps a panel name. It then
 * selects Chinese. SetLanguage swaps in the UI and attribute packs for the chosen language and
 * asks the facade to rebroadcast UI text. If no UI pack exists for that language, a message is
 * shown and the previous language is restored. Every lookup matches enum names against strings
 * read from those files.
 */
using Global;
using Global.JsonType;
using Model;
using System.Collections.Generic;
using UnityEngine;

namespace Manager
{
    public class LanguageManager : IBaseManager
    {
        #region 字段
        private List<LanguageDic> AttrLanuagePath;
        private List<LanguageDic> LanguagePath;
        /// <summary>
        /// Entries pair a language name and a panel name with a data file, for use by
        /// ReturnPanelNeedData.
        /// </summary>
        private List<LanguageGame> GameLanauagePath;

        private GameEnum.Language currentLanguage;
        private List<UILanguage> LanguagePack;
        private List<AttrLanguage> AttrLanguagePack;
        private List<WorkData> WorkDatas;
        #endregion

        public LanguageManager(GameFacade facade) : base(facade)
        {

        }
        public override void OnInit()
        {
            // All paths are relative to UnityTools.GetPath(). LanguagePack stays null until a
            // switch succeeds, so GetUILanguage must not run before that.
            LanguagePath = JsonControl.GetInstance().LoadJsonData<LanguageDic>("LanguagePath/LanguagePath.json");
            AttrLanuagePath = JsonControl.GetInstance().LoadJsonData<LanguageDic>("LanguagePath/LanguageAttr_Path.json");
            GameLanauagePath = JsonControl.GetInstance().LoadJsonData<LanguageGame>("LanguagePath/Attr_Path.json");

            SetLanguage(GameEnum.Language.Chinese);
        }

        public void SetLanguage(GameEnum.Language language)
        {
            // Example: switching from English to 日本語 when 日本語 has no UI pack shows the message
            // panel, sets currentLanguage back to English, and makes a recursive call that reloads
            // English and broadcasts. The recursion stops after one level, because inside that
            // call previousLanguage already equals the argument.
            GameEnum.Language previousLanguage = currentLanguage;
            currentLanguage = language;
            if (SwitchLanguage())
            {
                mfacade.BroadCastUILangeuageChange();
                return;
            }
            else
            {
                mfacade.ShowMessagePanel(1, 0);
                currentLanguage = previousLanguage;
                if (previousLanguage != language) SetLanguage(previousLanguage);
                return;
            }
        }

        public UILanguage GetUILanguage(GameEnum.GameUIPanel type)
        {
            UILanguage uiLanguage = null;
            foreach (UILanguage item in LanguagePack)
            {
                // A panel is matched by its enum name against the pack's GameUIPanel string; a
                // panel with no entry gets null.
                if (item.GameUIPanel == System.Enum.GetName(typeof(GameEnum.GameUIPanel), type))
                {
                    uiLanguage = item;
                    break;
                }
            }
            return uiLanguage;
        }

        public List<AttrLanguage> GetAttrLanuagePack()
        {
            return AttrLanguagePack;
        }

        public List<T> ReturnPanelNeedData<T>(GameEnum.GameUIPanel panel)
        {
            List<T> list = null;
            foreach (var panelPath in GameLanauagePath)
            {
                // Every entry is checked and the last match wins; with no match the result is
                // null. The file is read again on each call and is not cached.
                if (currentLanguage.ToString() == panelPath.LanguageName && panelPath.AttrPanel == panel.ToString())
                {
                    list = JsonControl.GetInstance().LoadJsonData<T>(panelPath.LanguagePath);
                }
            }
            return list;
        }

        private bool SwitchLanguage()
        {
            bool found = false;
            foreach (var languagePath in LanguagePath)
            {
                if (languagePath.LanguageName == System.Enum.GetName(typeof(GameEnum.Language), currentLanguage))
                {
                    // The first matching entry supplies the UI text, and found depends only on
                    // this loop.
                    LanguagePack = JsonControl.GetInstance().LoadJsonDataSingle<UILanguageList>(languagePath.LanguagePath).UILanguages;
                    found = true;
                    break;
                }
            }
            // A language missing from this list leaves AttrLanguagePack as it was and does not
            // make the switch fail.
            foreach(var attrLanguagePath in AttrLanuagePath)
            {
                if(attrLanguagePath.LanguageName == System.Enum.GetName(typeof(GameEnum.Language), currentLanguage))
                {
                    AttrLanguagePack = JsonControl.GetInstance().LoadJsonData<AttrLanguage>(attrLanguagePath.LanguagePath);
                    break;
                }
            }
            return found;
        }

        public GameEnum.Language GetLanguage()
        {
            return this.currentLanguage;
        }
    }
}
