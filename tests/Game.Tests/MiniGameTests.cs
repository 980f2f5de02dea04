/*
 * Tests for the four mini-games behind the main screen's earn menu. Each test drives the UI
 * through text commands passed to `Run` ("click X", "wait N") and reads the top panel's text with
 * `Top()`. `Earn` opens a game and can first reseed Unity's random generator, so card deals come
 * out the same on every run. `Number` pulls one integer out of the panel text so scores, times and
 * payouts can be checked against the player's money.
 */
using System.Text.RegularExpressions;
using Global.GameEnum;
using Global.JsonType;
using Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// 赚钱菜单里的体育、唱歌、数学(21点)、外包四个玩法
    /// </summary>
    public class MiniGameTests : GameTest
    {
        /// <summary>
        /// 主界面 赚钱 → 玩法按钮;seed 不为 0 时在进入前定下随机数
        /// </summary>
        void Earn(string button, int seed = 0)
        {
            Run("click Btn_Earn");
            // The seed is set between the two clicks, so any random draws made while the chosen
            // game opens follow it; a seed of 0 leaves the generator's state as it was.
            if (seed != 0) UnityEngine.Random.InitState(seed);
            Run("click " + button);
        }

        int Number(string pattern)
        {
            // If the pattern does not match, `Groups[1].Value` is empty and `int.Parse` throws a
            // `FormatException`, so a missing label fails the test with an exception rather than a
            // wrong number.
            return int.Parse(Regex.Match(Top(), pattern).Groups[1].Value);
        }

        [Theory]
        [InlineData(0, 0, 3, 200)]
        [InlineData(100, 30, 2, 500)]   // 不带道具 30 时体育 101 只能第三
        [InlineData(150, 0, 2, 500)]    // 体育 151 与绿星几乎同速,落后红星
        [InlineData(300, 0, 1, 1000)]
        public void Race_PlaceAtTheFinishSetsThePrize(int tiyu, int tool, int place, int prize)
        {
            NewPlayer();
            Give(27);
            Give(tool);
            Player.TiyuAdd(tiyu);
            Earn("Btn_Tiyu");
            Assert.Equal(4, Player.GetActionPoint());
            int money = Player.GetMoney();

            // Four seconds into the race the money must still be unchanged, so the prize can only
            // be paid at the finish; the further six seconds let the race end.
            Run("click Btn_Start");
            Run("wait 4");
            Assert.Equal(money, Player.GetMoney());
            Run("wait 6");

            // Per the data rows, a sports value of 0 finishes third for 200 and 300 finishes first
            // for 1000.
            Assert.Contains("比赛结束\n名次：" + place + "\n奖金：" + prize, Top());
            Assert.Equal(money + prize, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void Sing_ArrowsCycleThenTheSongEndsWithResultAndPay()
        {
            NewPlayer();
            Give(19);
            Give(22);
            Earn("Btn_MaiChange");
            Run("click Btn_Left");
            Assert.Contains("难度：3", Top());
            Run("click Btn_Left");
            Run("click Btn_Right");
            Run("click Btn_Right");
            Assert.Contains("难度：1", Top());
            int money = Player.GetMoney();

            Run("click Btn_Start");
            int start = Time.frameCount;
            // The 4.1-second wait passes the lead-in before the song starts. The song length is
            // the number on the time label plus one.
            Run("wait 4.1");
            int song = Number(@"时间：(\d+)") + 1;
            int hits = 0;
            // The 3000-frame limit ends the loop even if the `Jiesuan` result panel never appears.
            while (GameObject.Find("Jiesuan") == null && Time.frameCount - start < 3000)
            {
                if (GameObject.Find("SingButton(Clone)") != null)
                {
                    Run("click SingButton(Clone)");
                    hits++;
                }
                Run("wait 0.2");
            }
            // Elapsed seconds are estimated as frames times the current `deltaTime`, so this
            // relies on a steady frame step. For a time label of 30, `song` is 31 and the end must
            // fall between 34.5 and 35.5 seconds.
            float took = (Time.frameCount - start) * Time.deltaTime;
            Assert.InRange(took, 4 + song - 0.5f, 4 + song + 0.5f);

            int best = Number(@"最大连击：(\d+)");
            int points = Number(@"总得分：(\d+)");
            int pay = Number(@"获得金钱：(\d+)");
            Assert.True(hits > 10);
            // Every click counts as a hit with no miss in between, so the best combo equals the
            // number of clicks.
            Assert.Equal(hits, best);
            // `points / 500` is integer division. For example, 4999 points with an art value of 0
            // gives 9 × 2 × 0.5 = 9.
            Assert.Equal((int)((points / 500) * 2.0f * (0.5f + Player.GetYishuValue() * 0.03f)), pay);
            Assert.True(pay > 0);
            Assert.Equal(money + pay, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void Sing_AButtonTakenBackFromThePoolScoresFromZero()
        {
            NewPlayer();
            Give(19);
            Earn("Btn_MaiChange");
            Run("click Btn_Start");
            Run("wait 4.1");
            int start = Time.frameCount;
            int hits = 0;
            while (Time.frameCount - start < 600)
            {
                if (GameObject.Find("SingButton(Clone)") == null)
                {
                    // Polling every 0.01 seconds means the click lands within a frame or two of
                    // the button spawning.
                    Run("wait 0.01");
                    continue;
                }
                int before = Number(@"得分：(\d+)");
                Run("click SingButton(Clone)");   // 一出现就点:只长了一两帧
                hits++;
                // A button that has only just appeared may add at most 4 points. Larger gains
                // would come from growth left over from an earlier use of the pooled object.
                Assert.InRange(Number(@"得分：(\d+)") - before, 0, 4);
            }
            Assert.True(hits > 10);
            AssertNoErrors();
        }

        [Fact]
        public void Sing_GiveUpLeavesTheGame()
        {
            NewPlayer();
            Give(19);
            Earn("Btn_MaiChange");
            // Closing and confirming returns to the main screen, with the action points equal to
            // what the race test sees right after entering a game.
            Run("click Btn_Close");
            Run("click Btn_OK");

            Assert.StartsWith("MainPanel", Top());
            Assert.Equal(4, Player.GetActionPoint());
            AssertNoErrors();
        }

        [Theory]
        [InlineData(0, 50)]
        [InlineData(33, 150)]
        public void Cards_WinContinueAndLeaveWithTheWinnings(int tool, int paid)
        {
            NewPlayer();
            Give(31);
            Give(tool);
            // With seed 16, standing at once gives the dealer 18 against the player's 20, which is
            // a win.
            Earn("Btn_Shuxue", 16);
            Run("click Btn_No");
            Assert.Contains("庄家：18点\n闲家：20点", Top());
            Run("click Btn_Continue");
            Assert.Contains("关卡：2\n奖金：50", Top());
            int money = Player.GetMoney();

            // Leaving after the second level pays 50 without item 33 and 150 with it, per the data
            // rows.
            Run("click Btn_Close");
            Run("click Btn_OK");
            Run("wait 2");

            Assert.Contains("游戏结束，结算奖金\n关卡：2\n奖金：" + paid, Top());
            Assert.Equal(money + paid, Player.GetMoney());
            // The money is checked again after exit, so the payout is made only once.
            Run("click Btn_Exit");
            Assert.StartsWith("MainPanel", Top());
            Assert.Equal(money + paid, Player.GetMoney());
            AssertNoErrors();
        }

        [Theory]
        [InlineData(511)]   // 第5关庄家爆牌
        [InlineData(806)]   // 第5关点数比庄家大
        public void Cards_FifthWinEndsWithTheResultPaidOnce(int seed)
        {
            NewPlayer();
            Give(31);
            Earn("Btn_Shuxue", seed);
            // Stand and continue four times to reach level 5; the money is read before the final
            // round.
            for (int level = 1; level < 5; level++)
            {
                Run("click Btn_No");
                Run("click Btn_Continue");
            }
            int money = Player.GetMoney();
            Run("click Btn_No");
            Run("wait 0.5");
            Assert.Contains("恭喜你通过了全部关卡！", Top());
            Run("wait 2");

            Assert.Contains("游戏结束，结算奖金\n关卡：5\n奖金：250", Top());
            Assert.Equal(money + 250, Player.GetMoney());
            Run("click Btn_Exit");
            Assert.StartsWith("MainPanel", Top());
            Assert.Equal(money + 250, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void Cards_NextLevelWaitsForTheRoundAndABustEndsWithNothing()
        {
            NewPlayer();
            Give(31);
            Give(34);
            Earn("Btn_Shuxue", 5);
            int money = Player.GetMoney();
            // Continuing before the round ends only shows a tip and does not advance.
            Run("click Btn_Continue");
            Assert.Contains("这一局还没有结束，不能进入下一关！", Top());

            int cards = 2;
            // Each hit adds one card to the two dealt at the start, so the loop's count must equal
            // the children under `CardXian`.
            while (Number(@"闲家：(\d+)点") <= 21)
            {
                Run("click Btn_OK");
                cards++;
            }
            Assert.Equal(cards, GameObject.Find("CardXian").transform.childCount);
            Run("click Btn_No");    // 庄家也爆牌
            Assert.True(Number(@"庄家：(\d+)点") > 21);
            Run("click Btn_Continue");
            Run("wait 1");

            // When the player busts, the game ends at level 1 with 0 prize even though the dealer
            // also busts, and no money changes hands.
            Assert.Contains("关卡：1\n奖金：0", Top());
            Assert.DoesNotContain("关卡：2", Top());
            Assert.Equal(money, Player.GetMoney());
            AssertNoErrors();
        }

        [Fact]
        public void Program_ThreeUpgradeTriesThenSubmitPaysPerLevel()
        {
            NewPlayer();
            Give(35);
            Player.JisuanjiAdd(450);
            int j = Player.GetJisuanjiValue();
            Earn("Btn_Waibao");
            Assert.Contains("计算机：" + j + "\n当前等级：0\n剩余升级次数：3", Top());

            // Level 2 succeeds at 100%. The rejected try at level 1 costs nothing: the tries at
            // levels 2, 3 and 8 alone bring the remaining count from 3 to 0.
            Run("click Btn_2");
            Assert.Contains("成功率：100%", Top());
            Run("click Btn_Up");
            Assert.Contains("升级成功！", Top());
            Run("click Btn_OK");
            Run("click Btn_1");
            Run("click Btn_Up");
            Assert.Contains("请选择比当前等级更高的等级！", Top());
            Run("click Btn_OK");
            Run("click Btn_3");
            Run("click Btn_Up");
            Run("click Btn_OK");
            Run("click Btn_8");
            // Rate = computer value / level × 1.5 × 0.004 + 0.1. For a value of 450 at level 8:
            // 56.25 × 1.5 × 0.004 + 0.1 = 0.4375, shown as 44%.
            Assert.Contains("成功率：" + Mathf.Round((j / 8f * 1.5f * 0.004f + 0.1f) * 100) + "%", Top());
            Run("click Btn_Up");
            Run("click Btn_OK");
            Assert.Contains("剩余升级次数：0", Top());
            Run("click Btn_8");
            Run("click Btn_Up");
            Assert.Contains("TipsPanel\n这次的升级机会已经用完了！", Top());
            Run("click Btn_OK");

            // The level-8 try may fail, so the final level is either 3 or 8.
            int level = Number(@"当前等级：(\d)");
            Assert.True(level == 3 || level == 8);
            int money = Player.GetMoney();
            Run("click Btn_Submit");
            var judges = GameFacade._Instance.GetAttrLanguagePack();
            // Language-pack entries 8 and 9 are indexed by the final level to get the two texts,
            // and the pay is 200 per level.
            Assert.Contains(judges[8].AttrTypeValue[level] + "\n客户：\n" + judges[9].AttrTypeValue[level] + "\n获得报酬：" + 200 * level, Top());
            Assert.Equal(money + 200 * level, Player.GetMoney());
            AssertNoErrors();
        }

        [Theory]
        [InlineData(37, 0.3f)]
        public void Program_RateFollowsComputerAndTools(int tool, float add)
        {
            NewPlayer();
            Give(35);
            Give(tool);
            Player.JisuanjiAdd(100);
            Earn("Btn_Waibao");
            Run("click Btn_5");

            // With item 37 the constant term is 0.3, where the upgrade test without it used 0.1.
            Assert.Contains("成功率：" + Mathf.Round((Player.GetJisuanjiValue() / 5f * 1.5f * 0.004f + add) * 100) + "%", Top());
        }
    }
}
