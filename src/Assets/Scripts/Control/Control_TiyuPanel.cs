/*
 * Runs a three-star race: Daojishi counts down once per second, then StarMove tweens the two rival
 * stars and the player's star to x 4.9, with the player's duration shortened by the Tiyu value and
 * the item bonus from ItemBonusText. While the stars move, Update periodically ranks them by
 * distance to the finish, and the player's tween completion reports the last rank and pays its
 * prize. OnDisable puts the stars back at the positions stored in OnStart so the race can run
 * again.
 */
using DG.Tweening;
using Global;
using Manager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Control
{
    public class Control_TiyuPanel : BaseControl
    {
        int Countdown = 4;

        int Mingci = 3;

        private View.TiyuPanel tiyuPanel;

        private RectTransform RedStar;

        private RectTransform GreenStar;

        private RectTransform MyStar;

        private Text Txt_Num;

        /// <summary>
        /// Start positions in order player, green, red; OnDisable restores them by the same
        /// indices.
        /// </summary>
        Vector3[] OriginalPos = new Vector3[3];

        int Money = 200;

        private PlayerManager playerManager;

        private float Add;

        List<string> language;

        public override void OnStart()
        {
            tiyuPanel = GetComponent<View.TiyuPanel>();
            MyStar = UnityTools.FindChildComponent<RectTransform>("MyStar",transform);
            RedStar = UnityTools.FindChildComponent<RectTransform>("Star2", transform);
            GreenStar = UnityTools.FindChildComponent<RectTransform>("Star3", transform);
            Txt_Num = UnityTools.FindChildComponent<Text>("Txt_Num", transform);
            playerManager = mFacade.GetPlayerManager();

            Txt_Num.gameObject.SetActive(false);

            OriginalPos[0] = MyStar.localPosition;
            OriginalPos[1] = GreenStar.localPosition;
            OriginalPos[2] = RedStar.localPosition;
        }

        /// <summary>
        /// Starting from 4 it shows 3, 2, 1, 0, playing a sound and rescheduling itself each
        /// second; the call that reaches -1 hides the text and starts the race.
        /// </summary>
        public void Daojishi()
        {
            Txt_Num.gameObject.SetActive(true);
            Txt_Num.transform.localScale = new Vector3(2, 2, 2);
            Txt_Num.transform.DOScale(1, 1);
            Countdown--;
            Txt_Num.text = Countdown.ToString();
            if (Countdown == -1)
            {
                Txt_Num.gameObject.SetActive(false);
                StarMove();
            }else
            {
                mFacade.PlayEffectSound(GameEnum.EffectClip.Daojishi);
                // Invoke finds the method by its name string, so renaming Daojishi would stop the
                // countdown.
                Invoke("Daojishi", 1);
            }

        }


        private void Update()
        {
            // Ranking runs every 50th frame rather than every frame.
            if(Time.frameCount % 50 == 0)
            {
                // Only x counts: with y zeroed this is the absolute gap between x and 4.9, rounded
                // to whole units before ranking.
                float redDistance = Vector3.Distance(new Vector3(RedStar.localPosition.x, 0), new Vector3(4.9f, 0));
                float greenDistance = Vector3.Distance(new Vector3(GreenStar.localPosition.x, 0), new Vector3(4.9f, 0));
                float myDistance = Vector3.Distance(new Vector3(MyStar.localPosition.x, 0), new Vector3(4.9f, 0));
                CurrentRank(System.Math.Round(redDistance), System.Math.Round(greenDistance), System.Math.Round(myDistance));
            }

        }

        private void StarMove()
        {
            RedStar.DOAnchorPosX(4.9f, 2.5f);
            GreenStar.DOAnchorPosX(4.9f, 3.5f);
            // 0.015f/1.5f is 0.01 per Tiyu point; with Tiyu 100 and Add 0.4 the player takes 5 - 1
            // - 0.4 = 3.6 s, against 2.5 s and 3.5 s for the rivals.
            MyStar.DOAnchorPosX(4.9f, 5 - playerManager.GetTiyuValue() * 0.015f/1.5f - Add).OnComplete(()=> { 
                tiyuPanel.SetOver(Mingci, Money);
                playerManager.MoneyAdd(Money);
            });
        }

        private void CurrentRank(double redDistance,double greenDistance,double myDistance)
        {
            // Ranking freezes once any rounded distance reaches 0, so the rank at that moment is
            // what the finish reports.
            if (redDistance > 0 && greenDistance > 0 && myDistance > 0)
            {
                if (redDistance < myDistance && greenDistance < myDistance)
                {
                    Mingci = 3;
                    Money = 200;
                }
                else if (redDistance < myDistance || greenDistance < myDistance)
                {
                    Mingci = 2;
                    Money = 500;
                } 
                else
                {
                    Mingci = 1;
                    Money = 1000;
                }
                tiyuPanel.SetMingci(Mingci);
            }
        }

        private void OnDisable()
        {
            Countdown = 4;
            MyStar.localPosition = OriginalPos[0];
            GreenStar.localPosition = OriginalPos[1];
            RedStar.localPosition = OriginalPos[2];
        }

        public string ItemBonusText()
        {
            language = mFacade.ReturnNeedAttrPanelLanguagePack<string>(GameEnum.GameUIPanel.TiyuPanel);

            // Checks item ids 30, 29, 28 in that order, so only the first one held sets Add; the
            // language pack needs at least four entries.
            if (playerManager.ItemCheck(30))
            {
                Add = 0.8f;
                return language[0];
            }
            else if (playerManager.ItemCheck(29))
            {
                Add = 0.4f;
                return language[1];
            }
            else if (playerManager.ItemCheck(28))
            {
                Add = 0.2f;
                return language[2];
            }
            else
            {
                return language[3];
            }
        }
    }
}
