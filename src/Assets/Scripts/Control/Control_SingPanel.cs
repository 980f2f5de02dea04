/*
 * Runs a timed tapping game set to a song. Daojishi counts down once per second and then starts
 * CreateButton. CreateButton applies the chosen difficulty, starts Timer, and keeps spawning
 * pooled buttons at random spots in the play area. Buttons report hits to ClickCallBack, which
 * adds combo-scaled points, and use SetNoClick as their other callback, which ends the combo.
 * Timer plays the song and stops spawning near its end. When the song finishes, it restores the
 * usual music and pays money based on points, an item multiplier and the player's Yishu value.
 */
using DG.Tweening;
using Global;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Control
{
    public class Control_SingPanel : BaseControl
    {
        View.SingPanel singPanel;

        RectTransform CreateArea;

        int TotalPoint = 0;

        int MaxCombo = 0;

        int ComboCount = 0;

        Text Txt_Num;

        /// <summary>
        /// Starts at 4, so the countdown shows 3, 2, 1 and 0 before play begins.
        /// </summary>
        int Countdown = 4;

        /// <summary>
        /// Seconds cut from the longest gap between spawned buttons. It is larger on harder
        /// settings.
        /// </summary>
        float Interval = 0;

        float GameTime;

        int Money;

        /// <summary>
        /// Difficulty from 1 to 3, changed by LeftClick and RightClick.
        /// </summary>
        int CurrentNandu = 1;

        int MinCount = 1;
        int MaxCount = 10;

        float Add = 1;

        Manager.PlayerManager playerManager;

        #region 生命周期

        public override void OnStart()
        {
            singPanel = GetComponent<View.SingPanel>();

            CreateArea = UnityTools.FindChildComponent<RectTransform>("Scenes", transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
            Txt_Num.gameObject.SetActive(false);

            playerManager = mFacade.GetPlayerManager();
        }

        #endregion

        public void Daojishi()
        {

            Txt_Num.gameObject.SetActive(true);

            Txt_Num.transform.localScale = new Vector3(2, 2, 2);

            // Each number shrinks from double size to normal over one second.
            Txt_Num.transform.DOScale(1, 1.0f);
  

            Countdown--;

            Txt_Num.text = Countdown.ToString();

            // The fifth call takes Countdown from 0 to -1, hides the number and starts spawning.
            // Each earlier call plays a beep and schedules the next call one second later.
            if(Countdown == -1)
            {
                Txt_Num.gameObject.SetActive(false);

                // Started by name so that Timer can stop it with StopCoroutine and the same name.
                StartCoroutine("CreateButton");
            }
            else
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Daojishi);

                Invoke("Daojishi", 1f);
            }
        }

        IEnumerator CreateButton()
        {
            NanduSetting();

            // Timer runs as its own coroutine, so stopping CreateButton later leaves the timer
            // running.
            StartCoroutine(Timer());

            while (true)
            {
                yield return new WaitForSeconds(0.5f);

                // Int Random.Range excludes MaxCount, so difficulty 1 spawns 2 to 9 buttons per
                // wave.
                int buttonCount = Random.Range(MinCount, MaxCount);

                for (int i = 0; i < buttonCount; i++)
                {
                    GameObject singButton = GameObjectPool._Instance.GetObject(3);

                    singButton.transform.SetParent(CreateArea);

                    singButton.SetActive(true);

                    float x = Random.Range(-300, 300);

                    float y = Random.Range(-410, 410);

                    singButton.transform.localPosition = new Vector3(x, y);

                    singButton.GetComponent<SingButton>().SetCallBack(ClickCallBack, SetNoClick);

                    // The gap before the next button is 0.1 to 0.6 minus Interval seconds, e.g.
                    // 0.1 to 0.45 seconds on difficulty 3.
                    yield return new WaitForSeconds(Random.Range(0.1f, 0.6f - Interval));
                }
            }

        }

        IEnumerator Timer()
        {
            AudioClip clip = mFacade.ChangeBackgroundMusic(StaticAndConstData.ReturnSingName());

            // The game length follows the song's length in seconds.
            GameTime = clip.length;

            while (GameTime > 0)
            {
                GameTime -= 1;

                singPanel.SetTime((int)GameTime);

                // Spawning stops once two seconds or less remain.
                if (GameTime <= 2)
                {
                    StopCoroutine("CreateButton");
                }

                yield return new WaitForSeconds(1);
            }
            mFacade.ChangeBackgroundMusic(StaticAndConstData.AUDIO_BACKGROUND_MUSIC);

            ReturnAddValue();

            // TotalPoint / 500 is integer division, so only whole blocks of 500 count. Example:
            // 1200 points, Add 1.5 and Yishu 10 give 2 * 1.5 * (0.5 + 0.3) = 2.4, stored as 2.
            Money = (int)((TotalPoint / 500) * Add * (0.5f + playerManager.GetYishuValue() * 0.03f));

            // Closes the running combo so that MaxCombo includes it before the result is shown.
            SetNoClick();

            singPanel.SetResult(MaxCombo, TotalPoint, Money);

            playerManager.MoneyAdd(Money);
        }

        private void ClickCallBack(int point)
        {
            ComboCount++;

            // The multiplier depends on combo length. The first hit counts once, hits 2 to 10
            // count 1.5 times, 11 to 50 count twice, and beyond 50 count four times, each
            // truncated. For example, 15 points at combo 3 adds 22.
            if (ComboCount > 0 && ComboCount < 2)
            {
                TotalPoint += point;
            }
            else if (ComboCount >= 2 && ComboCount <= 10)
            {
                TotalPoint += (int)(point * 1.5f);
            }
            else if (ComboCount > 10 && ComboCount <= 50)
            {
                TotalPoint += (int)(point * 2.0f);
            }
            else if (ComboCount > 50)
            {
                TotalPoint += (int)(point * 4.0f);
            }

            singPanel.SetComboText(ComboCount);

            singPanel.SetPoint(TotalPoint);
        }

        private void SetNoClick()
        {
            if(MaxCombo < ComboCount)
            {
                MaxCombo = ComboCount;
            }

            ComboCount = 0;

            singPanel.SetComboText(ComboCount);
        }

        public void LeftClick()
        {
            CurrentNandu--;

            // Difficulty wraps from 1 to 3 going left, and from 3 to 1 going right.
            if(CurrentNandu == 0)
            {
                CurrentNandu = 3;
            }

            SetNanduText();
        }

        public void RightClick()
        {
            CurrentNandu++;

            if(CurrentNandu > 3)
            {
                CurrentNandu = 1;
            }
            SetNanduText();
        }

        private void ReturnAddValue()
        {
            // Checks the strongest item first. With none held, Add is 1.
            if (playerManager.ItemCheck((int)BonusItem.ItemId.ShizhongD)) { Add = 2.0f; return; }
            if (playerManager.ItemCheck((int)BonusItem.ItemId.Shizhongc)) { Add = 1.5f; return; }
            if (playerManager.ItemCheck((int)BonusItem.ItemId.Shizhongb)) { Add = 1.1f; return; }

            Add = 1.0f;
        }

        private void SetNanduText()
        {
            singPanel.SetNandu(CurrentNandu);
        }

        private void NanduSetting()
        {
            switch (CurrentNandu)
            {
                case 1:
                    MinCount = 2;
                    MaxCount = 10;
                    Interval = 0;
                    break;
                case 2:
                    MinCount = 2;
                    MaxCount = 13;
                    Interval = 0.1f;
                    break;
                case 3:
                    MinCount = 3;
                    MaxCount = 15;
                    Interval = 0.15f;
                    break;
            }
        }

        /// <summary>
        /// Restores score, combo record, difficulty and countdown for the next round. MinCount,
        /// MaxCount and Interval are set again by NanduSetting when play starts.
        /// </summary>
        private void OnDisable()
        {
            Add = 1.0f;
            MaxCombo = 0;
            CurrentNandu = 1;
            GameTime = 0;
            Countdown = 4;
            TotalPoint = 0;
        }
    }
}
