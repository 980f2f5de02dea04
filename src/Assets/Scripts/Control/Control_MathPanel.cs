/*
 * Plays a blackjack-style card game against a dealer over up to five levels. Z and X hold the
 * dealer's and the player's card values, 1..10, with aces scored in GetPoint. Z and X also have
 * matching stacks of card GameObjects. Winning a round sets the state to Wait, and Continue then
 * pays 50 × level into Money, raises the level and deals again; a win at level 5 sets Win instead.
 * The CheckState coroutine polls the state every half second. It turns Win into Over, and on Over
 * it pays out the current Money and stops.
 */
using Global.GameEnum;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using View;

namespace Control {
    public class Control_MathPanel : BaseControl
    {
        private List<int> Z = new List<int>();
        private List<int> X = new List<int>();
        private GameState curreGameState = GameState.Gaming;
        public List<Sprite> list;
        public GameObject CardGo;
        private MathPanel mathPanel;
        private Transform XianCardPos;
        private Transform ZhuangCardPos;
        private List<string> Language;
        private int level = 1;
        private int ZPoint;
        private int XPoint;
        private Stack<GameObject> ZCard = new Stack<GameObject>();
        private Stack<GameObject> XCard = new Stack<GameObject>();
        /// <summary>
        /// Both Level and Money refresh the panel's display on set, so mathPanel must exist before
        /// either is assigned.
        /// </summary>
        public int Level
        {
            get { return level; }
            set
            {
                level = value;
                mathPanel.SetLevel(Level, Money);
            }
        }
        private int money=0;
        public int Money
        {
            get { return money; }
            set
            {
                money = value;
                mathPanel.SetLevel(Level, Money);
            }
        }
        public override void OnStart()
        {
            mathPanel = GetComponent<MathPanel>();
            XianCardPos = Global.UnityTools.FindChildComponent<Transform>("CardXian", transform);
            ZhuangCardPos = Global.UnityTools.FindChildComponent<Transform>("CardZhuang", transform);
            curreGameState = GameState.Gaming;
            // Starts the polling loop that pays out when the state reaches Over. OnEnable calls
            // OnStart again, so each enable starts a new loop.
            StartCoroutine(CheckState());
            OnInit();
        }
        private void OnEnable()
        {
            OnStart();
        }
        /// <summary>
        /// Deals a new round: it clears the old cards, gives each side two cards and scores them.
        /// The dealer's total shows as "??" because the dealer's second card is face down.
        /// </summary>
        private void OnInit()
        {
            Language = mFacade.ReturnNeedAttrPanelLanguagePack<string>(GameUIPanel.MathPanel);
            DestoryAll();
            X.Clear();
            Z.Clear();
            Z.Add(GetRandom());
            Z.Add(GetRandom());
            X.Add(GetRandom());
            X.Add(GetRandom());
            ZPoint = GetZhuang();
            XPoint = GetXian();
            InitCard();
            mathPanel.SetTextPoint(Language[0] + "??" + Language[2] + "\n" + Language[1] + XPoint + Language[2]);
        }
        /// <summary>
        /// Deals the player one card. Going over 21 sets Over at once, so CheckState pays whatever
        /// Money was banked from earlier levels.
        /// </summary>
        public void Add()
        {
            X.Add(GetRandom());
            XPoint = GetXian();
            AddCard();
            if(XPoint > 21)
            {
                curreGameState = GameState.Over;
            }
            mathPanel.SetTextPoint(Language[0] + "??" + Language[2] + "\n" + Language[1] + XPoint + Language[2]);
        }
        /// <summary>
        /// Standing hands play to the dealer, which settles the round.
        /// </summary>
        public void No()
        {
            Level1_3AI();
        }
        /// <summary>
        /// In Gaming the player must finish the round first (message 3). In Wait, clearing level 2
        /// sets Money to 100 and moves to level 3 before a new deal. Money is replaced, not added
        /// to.
        /// </summary>
        public void Continue()
        {
            if (curreGameState == GameState.Gaming)
            {
                mathPanel.SetMessageShow(Language[3]);
            }
            else if (curreGameState == GameState.Wait)
            {
                mathPanel.SetMessageShow(Language[4]);
                Money = 50 * Level;
                Level++;
                OnInit();
                curreGameState = GameState.Gaming;
            }
        }
        private IEnumerator CheckState()
        {
            while (true)
            {
                // Polls every 0.5 s. A Win becomes Over on one tick, and the payout happens on the
                // next.
                yield return new WaitForSeconds(0.5f);
                if (curreGameState == GameState.Over)
                {
                    MoneyAdd();
                    break;
                }
                else if(curreGameState == GameState.Win)
                {
                    // The final level pays 50 × 5 = 250 before the state is set to Over.
                    mathPanel.SetMessageShow(Language[6]);
                    Money = 50 * Level;
                    curreGameState = GameState.Over;
                }
            }
            
        }
        public void OnExit()
        {
            // Only if the player confirms does it close the panel and set Over, which leads to a
            // payout of the banked Money.
            mFacade.ShowXunWenMessage(() => {
                mFacade.PopPanel();
                curreGameState = GameState.Over;
            },12);
        }
        /// <summary>
        /// The dealer draws recursively until it holds 18 or more. Example: dealer 17 draws a 6 for
        /// 23 against the player's 19, so the player wins. If the dealer has not bust, the checks
        /// run in order. The dealer wins with more than four cards. Next, the player wins with more
        /// than four cards. Otherwise the higher total wins, and a tie goes to the dealer.
        /// </summary>
        private void Level1_3AI()
        {

            ZPoint = GetZhuang();
            XPoint = GetXian();
            if (ZPoint < 18)
            {
                Z.Add(GetRandom());
                mathPanel.SetMessageShow(Language[7]);
                Level1_3AI();
            }
            else if (ZPoint > 21 && XPoint < 22)
            {
                mathPanel.SetMessageShow(Language[8]);
                curreGameState = GameState.Wait;
                if (level == 5)
                {
                    // Level 5 is the last level, so a win there sets Win rather than Wait, and
                    // CheckState pays out.
                    curreGameState = GameState.Win;
                }
                OpenCard();
            }
            else
            {
                OpenCard();
                mathPanel.SetTextPoint(Language[0] + ZPoint + Language[2] + "\n"+ Language[1] + XPoint + Language[2]);
                if (Z.Count > 4 && ZPoint < 22)
                {
                    mathPanel.SetMessageShow(Language[9]);
                    curreGameState = GameState.Over;
                }
                else if (X.Count > 4 && XPoint < 22)
                {
                    mathPanel.SetMessageShow(Language[10]);
                    curreGameState = GameState.Wait;
                    if (level == 5)
                    {
                        curreGameState = GameState.Win;
                    }
                }
                else if (ZPoint >= XPoint && ZPoint < 22)
                {
                    mathPanel.SetMessageShow(Language[0] + ZPoint + Language[2] + " " + Language[1] + XPoint + Language[2] + " " + Language[11]);
                    curreGameState = GameState.Over;
                }
                else if (XPoint > ZPoint && XPoint < 22)
                {
                    mathPanel.SetMessageShow(Language[0] + ZPoint + Language[2] + " " + Language[1] + XPoint + Language[2] + " " + Language[12]);
                    curreGameState = GameState.Wait;
                    if (level == 5)
                    {
                        curreGameState = GameState.Win;
                    }
                }
            }
        }
        /// <summary>
        /// Only the highest owned item counts: 34 multiplies by 5, 33 by 3, 32 by 2. Money 150 with
        /// item 33 pays 450. Because Money is a property, the multiplied value is also shown on the
        /// panel.
        /// </summary>
        private void MoneyAdd()
        {
            var playerManager = mFacade.GetPlayerManager();
            if (playerManager.ItemCheck(34))
            {
                Money*=5;
                playerManager.MoneyAdd(Money);
            }
            else if(playerManager.ItemCheck(33))
            {
                Money *= 3;
                playerManager.MoneyAdd(Money);
            }
            else if (playerManager.ItemCheck(32))
            {
                Money *= 2;
                playerManager.MoneyAdd(Money);
            }
            else
            {
                playerManager.MoneyAdd(Money);
            }
            mathPanel.SetMessageShow(Language[5]);
            mathPanel.SetResult(Language[5],Level,money);
        }
        /// <summary>
        /// Resets level and money for the next opening. This goes through the setters, so the panel
        /// shows them too.
        /// </summary>
        private void OnDisable()
        {
            Level = 1;
            Money = 0;
        }
        private int GetZhuang()
        {
            return GetPoint(Z);
        }
        private int GetXian()
        {
            return GetPoint(X);
        }
        /// <summary>
        /// Non-ace cards are summed first, and then the aces are added. With two or more aces and a
        /// sum of 9 or less, one ace counts as 11: [1,1,5] gives 5+12=17. A single ace with a sum
        /// of 10 or less counts as 11: [1,9] gives 20. Every other case counts each ace as 1:
        /// [1,1,10] gives 12.
        /// </summary>
        private int GetPoint(List<int> cards)
        {
            int sum = 0;
            int aceCount = 0;
            foreach (int point in cards)
            {
                if (point == 1)
                {
                    aceCount++;
                    continue;
                }
                sum += point;
            }
            if (aceCount >= 2 & sum >= 10)
            {
                sum += aceCount;
            }
            else if (aceCount >= 2 && sum <= 9)
            {
                sum += (11 + aceCount) - 1;
            }
            else if (aceCount == 1 && sum <= 10)
            {
                sum += 11;
            }
            else
            {
                sum += aceCount;
            }
            return sum;
        }
        private int GetRandom()
        {
            // The upper bound is excluded, so values run from 1 to 10. Ten stands for any
            // ten-value card.
            return Random.Range(1, 11);
        }
        /// <summary>
        /// Sprite list layout: index x-1 for values 1..9, a random pick from 9..12 for a ten, and
        /// index 13 for the card back. The list needs at least 14 sprites.
        /// </summary>
        private void InitCard()
        {
            foreach (int x in X)
            {
                GameObject go = Instantiate(CardGo, XianCardPos);
                if (x == 10)
                {
                    go.GetComponent<Image>().sprite = list[Random.Range(9, 13)];
                }
                else if (x < 10)
                {
                    go.GetComponent<Image>().sprite = list[x - 1];
                }
                XCard.Push(go);
            }
            // Only the dealer's first card is face up. The second card shows the back sprite until
            // OpenCard.
            GameObject shownCard = Instantiate(CardGo, ZhuangCardPos);
            if (Z[0] == 10)
            {
                shownCard.GetComponent<Image>().sprite = list[Random.Range(9, 13)];
            }
            else if (Z[0] < 10)
            {
                shownCard.GetComponent<Image>().sprite = list[Z[0] - 1];
            }
            GameObject hiddenCard = Instantiate(CardGo, ZhuangCardPos);
            hiddenCard.GetComponent<Image>().sprite = list[13];
            ZCard.Push(shownCard);
            ZCard.Push(hiddenCard);
        }
        /// <summary>
        /// Draws only the newest player card, the last one in X.
        /// </summary>
        public void AddCard()
        {
            GameObject go = Instantiate(CardGo, XianCardPos);
            if(X[X.Count - 1] == 10)
            {
                go.GetComponent<Image>().sprite = list[Random.Range(9, 13)];
            }
            else
            {
                go.GetComponent<Image>().sprite = list[X[X.Count - 1] - 1];
            }
            XCard.Push(go);
        }
        /// <summary>
        /// Replaces the dealer's face-down cards with face-up images of every value in Z, including
        /// cards the dealer drew during Level1_3AI.
        /// </summary>
        public void OpenCard()
        {
            foreach (GameObject go in ZCard)
            {
                Destroy(go);
            }
            ZCard.Clear();
            foreach(int x in Z)
            {
                GameObject go = Instantiate(CardGo, ZhuangCardPos);
                if(x == 10)
                {
                    go.GetComponent<Image>().sprite = list[Random.Range(9, 13)];
                }
                else
                {
                    go.GetComponent<Image>().sprite = list[x - 1];
                }
                ZCard.Push(go);
            }
        }
        /// <summary>
        /// Destroys every card object on both sides and empties both stacks, so a new deal starts
        /// with a clean table.
        /// </summary>
        public void DestoryAll()
        {
            foreach (GameObject go in ZCard)
            {
                Destroy(go);
            }
            foreach (GameObject go in XCard)
            {
                Destroy(go);
            }
            ZCard.Clear();
            XCard.Clear();
        }
    }
}
