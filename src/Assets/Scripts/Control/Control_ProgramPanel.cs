/*
 * Runs an upgrade mini-game. The player gets three attempts to raise the level from CurrentLevel
 * to the value set through Target. Each attempt succeeds with a percentage chance that CalRate
 * derives from the player's Jisuanji value and an item bonus. CalRate reads targetLevel, so Target
 * should be set before it runs. OnEnable picks the bonus from held items, OnUpClick spends
 * attempts, and OnSubmitClick pays 200 money per level reached. OnDisable restores attempts,
 * level, bonus and icon, so the next opening starts fresh.
 */
using Global;
using Global.JsonType;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Control
{
    public class Control_ProgramPanel : BaseControl
    {
        /// <summary>
        /// Icons are indexed by level. OnUpClick reads Sprites[CurrentLevel] and OnDisable reads
        /// Sprites[0], so the list needs an entry for every level that can be reached.
        /// </summary>
        public List<Sprite> Sprites;
        #region Property
        /// <summary>
        /// Setting Count also pushes the new value to the view, so assigning the property rather
        /// than the field keeps the displayed attempts in step.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                programPanel.SetCountText(Count);
            }
        }
        public int Target { set => targetLevel = value; }

        #endregion

        View.ProgramPanel programPanel;

        int CurrentLevel = 0;

        /// <summary>
        /// Success chance in percent, from 0 to 100, written by CalRate and read by Up.
        /// </summary>
        float Rate;

        /// <summary>
        /// Bonus fraction added to the chance before it is scaled to percent. The base is 0.1,
        /// AddCal raises it and OnDisable restores it.
        /// </summary>
        float Add = 0.1f;

        int count = 3;

        int Money = 200;

        int targetLevel = 0;

        Image Icon;

        List<AttrLanguage> Language;

        #region 生命周期

        public override void OnStart()
        {
            programPanel = GetComponent<View.ProgramPanel>();

            Icon = UnityTools.FindChildComponent<Image>("Icon", transform);

        }

        private void OnEnable()
        {
            AddCal();

            Language = mFacade.GetAttrLanguagePack();

        }

        #endregion

        #region 按钮事件

        public void OnUpClick()
        {
            mFacade.PlayEffectSound(Global.GameEnum.EffectClip.Button);

            // With no attempts left, message 16 is shown. With the level already at or above the
            // target, message 17 is shown. Neither case spends an attempt.
            if (Count == 0)
            {
                mFacade.ShowMessagePanel(16);
                return;
            }
            if (CurrentLevel >= targetLevel)
            {
                mFacade.ShowMessagePanel(17);
                return;
            }
            // The attempt is spent before the roll, so a failed roll also costs one.
            Count--;
            var upgraded = Up();
            programPanel.HideLevelBox();
            if (upgraded)
            {
                // Success jumps straight to targetLevel rather than one step up.
                CurrentLevel = targetLevel;
                programPanel.SetLevelText(CurrentLevel);
                Icon.sprite = Sprites[CurrentLevel];
                mFacade.ShowMessagePanel(18);
            }
            else
            {
                mFacade.ShowMessagePanel(19);
            }

        }

        public void InitText()
        {
            programPanel.SetCountText(Count);

            programPanel.SetLevelText(CurrentLevel);

            programPanel.SetAttrText(mPlayerManager.GetJisuanjiValue());
        }

        public void OnSubmitClick()
        {

            // Language texts 8 and 9 are indexed by the level reached. The reward is 200 per
            // level, e.g. level 3 pays 600 and level 0 pays nothing.
            programPanel.SetReuslt(Language[8].AttrTypeValue[CurrentLevel],Language[9].AttrTypeValue[CurrentLevel],Money * CurrentLevel);

            mFacade.GetPlayerManager().MoneyAdd(Money * CurrentLevel);
        }
        #endregion

        public void CalRate()
        {
            // Example: a Jisuanji value of 50 and a target of 2 give 50 / 2 * 1.5 * 0.004 = 0.15.
            // Adding the base bonus 0.1 and multiplying by 100 gives 25 percent after rounding.
            // Higher targets lower the chance, and the result is capped at 100.
            Rate = (mPlayerManager.GetJisuanjiValue() / (float)targetLevel * 1.5f * 0.004f + Add) * 100;

            Rate = Mathf.Round(Rate);

            if(Rate >= 100)
            {
                Rate = 100;
            }

            programPanel.SetRateText(Rate);
        }

        private bool Up()
        {
            // Random.Range with ints returns 0 to 99, and the roll passes when it is at most Rate.
            // With Rate 25, the values 0 to 25 pass, which is 26 of 100.
            return Random.Range(0,100) <= Rate;
        }

        private void AddCal()
        {
            // Checks the strongest item first and stops at the first one held. With none held, Add
            // keeps its value, which OnDisable has reset to 0.1.
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.JisuanjiD)) { Add = 0.3f; return; }
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.Jisuanjic)) { Add = 0.2f; return; }
            if (mPlayerManager.ItemCheck((int)BonusItem.ItemId.Jisuanjib)) { Add = 0.1f; return; }
        }

        private void OnDisable()
        {
            Rate = 0;
            Count = 3;
            CurrentLevel = 0;
            Add = 0.1f;
            Icon.sprite = Sprites[0];
        }
    }
}
